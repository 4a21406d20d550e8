/*
 * Splits an x-range into equal-width boxes and files Transforms into the box containing a given
 * position. A bounds query then returns the Transforms from every box it touches.
 * DeckGridStorage.Init must build the boxes before AddGridItem, which otherwise files nothing.
 * ClearAllGridItem empties the boxes but keeps them.
 */
using UnityEngine;
using System.Collections.Generic;

public struct stDeckEditSlotInfo
{
	public string Code;
	public string UniqueID;
	public GameObject Slot;

	public stDeckEditSlotInfo(bool bNew)
	{
		Code = string.Empty;
		UniqueID = string.Empty;
		Slot = null;
	}
}

public class DeckGridStorageItem
{
	public Bounds gridBounds;
	public int index;
	
	public List<Transform> gridList = new List<Transform>();
	
	public Ray gridTestRay = new Ray(Vector3.zero, new Vector3(0f, 0f, 1f));
	
	public DeckGridStorageItem(Vector3 center, Vector3 size)
	{
		gridBounds = new Bounds(center, size);
	}
	
	public bool IsPositionInside(Vector3 p) 
	{
		// The ray starts 1000 units back along +z and runs forward without end, so x and y decide
		// the hit unless p lies more than 1000 units beyond the box in z.
		gridTestRay.origin = p + gridTestRay.direction * -1000f;
		
		if (gridBounds.IntersectRay(gridTestRay)) 
			return true;
		
		return false;
	}
	
	public bool IsOverlapping(Bounds b) 
	{
		if (gridBounds.Intersects(b))
			return true;
		
		return false;
	}
	
	public void AddGridItem(Transform t)
	{
		gridList.Add(t);
	}
	
	public void Get(List<Transform> inList)
	{
		foreach (Transform v in gridList)
		{
			inList.Add(v);
		}
	}
	
	public void Clear()
	{
		gridList.Clear();
	}
}

public class DeckGridStorage
{
	public bool bInit = false;
	public List<DeckGridStorageItem> dataList = new List<DeckGridStorageItem>();

	public DeckGridStorage()
	{
	}

	public void Init(float _xMin, float _xMax, float _y, float _z, int numOfPartition)
	{
		float totalLength = _xMax - _xMin;

		float gap = totalLength / numOfPartition;

		for (int i = 0; i < numOfPartition; i++) 
		{
			// For example, xMin 0, xMax 10 and 4 partitions give a gap of 2.5 and centers at 1.25,
			// 3.75, 6.25 and 8.75.
			float currentPosX = _xMin + i * gap + gap * 0.5f;
			
			DeckGridStorageItem newItem = new DeckGridStorageItem(new Vector3(currentPosX, _y, _z), new Vector3(gap, 100f, 100f));
			newItem.index = i;
			dataList.Add(newItem);
		}

		bInit = true;
	}

	public void AddGridItem(Transform t, Vector3 pos)
	{
		foreach (var v in dataList)
		{
			if (v.IsPositionInside(pos))
			{
				v.AddGridItem(t);
				// Stopping here files a position on a shared edge only in the lower-index box.
				break;
			}
		}
	}

	public List<Transform> OverlappingTest(Bounds testBounds)
	{
		List<Transform> retList = new List<Transform>();
		
		foreach (var v in dataList)
		{
			if (v.IsOverlapping(testBounds))
			{
				v.Get(retList);
			}
		}

		return retList;
	}
	
	public void ClearAllGridItem()
	{
		foreach (var v in dataList)
		{
			v.Clear();
		}
	}
}
