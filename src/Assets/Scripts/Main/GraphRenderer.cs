/*
 * Draws line graphs inside a rectangle marked by two scene objects, using a pool of cloned
 * LineRenderer objects, and places per-team death markers on the plotted line. Series go through
 * AddGraphData or AddGraph into graphList. Each Update moves drawRate from 0 toward 1 over
 * drawTime seconds. UpdateLineRenderer then maps every vertex whose x is at most maxX * drawRate
 * into world space, so the lines grow left to right. Start must run first, because it builds the
 * renderer pool that drawing indexes into. ClearGraph restarts the reveal from the left edge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GraphRenderer : MonoBehaviour
{	
    /// <summary>
    /// One plotted series. Vertices are in graph units. Each x is both the reveal cutoff value and,
    /// for data built by AddGraphData, the vertex's own index.
    /// </summary>
    public class GraphData
    {
        public bool isEnable = true;
        public Color color = Color.white;
        public List<Vector2> vertices = new List<Vector2>();
    }

    static Material _lineMaterial;
    Camera _camera;
	
	public Rect graphArea;	// graph drawing area
	
	/// <summary>
	/// minX and minY are subtracted from each vertex before scaling. maxX and maxY divide the
	/// rectangle's size to give the scale, and maxX also sets the full reveal width.
	/// </summary>
	public float minX;
	public float minY;
	public float maxX;
	public float maxY;
	
	float drawMaxOld;	// previous max x value for drawing graph
	public float drawTime;	// graph drawing time ( 0 means instantly drawing, other means accumulated drawing for seconds )

	
	List<GraphData> graphList = new List<GraphData>();
	
	/// <summary>
	/// Fraction from 0 to 1 of maxX that is currently revealed. ClearGraph resets it to 0, and
	/// Update clamps it at 1.
	/// </summary>
	float drawRate;

    /// <summary>
    /// Size of the renderer pool. Each enabled graph with more than one vertex takes the next
    /// pooled renderer in list order, so at most this many such graphs can be drawn.
    /// </summary>
    public int MaxLineObjectCount = 10;
	/// <summary>
	/// Template that is cloned into the pool. It must carry a LineRenderer, and the clones are
	/// parented under the template's own parent.
	/// </summary>
	public GameObject lineObj;
	
	/// <summary>
	/// lineRectObj1's world position is the graph origin and also supplies the line depth. The
	/// offset from lineRectObj1 to lineRectObj2 gives the plotting width and height.
	/// </summary>
	public GameObject lineRectObj1;
	public GameObject lineRectObj2;

	List<GameObject> lineObjectList = new List<GameObject>();
	float lineZ;

    /// <summary>
    /// Parent of the marker children "Obj_Red/1".."Obj_Red/5" and "Obj_Blue/1".."Obj_Blue/5", which
    /// are looked up by path.
    /// </summary>
    public GameObject DeathPointObj;
    /// <summary>
    /// Replaced by reference on each AddGraphData call. An entry's nTime is matched against vertex
    /// indices.
    /// </summary>
    List<stBTEvent_DeadData> DeadDataList = new List<stBTEvent_DeadData>();

	void Start()
	{
		UpdateViewport();	// update viewport from camera parameters
		InitLineObject();
	}
	
	void InitLineObject()
	{
		GameObject objParent = lineObj.transform.parent.gameObject;

        // The pool is built only once, so repeated calls keep the existing clones instead of
        // duplicating them.
        if (lineObjectList.Count == 0)
        {
            for (int i = 0; i < MaxLineObjectCount; ++i)
            {
                GameObject objLine = (GameObject)Instantiate(lineObj);
                objLine.transform.parent = objParent.transform;
                lineObjectList.Add(objLine);
            }
        }

		lineZ = lineRectObj1.transform.position.z;

		// Empties every clone so that nothing from the template shows before the first Update.
		ClearLine();
	}
	
	/// <summary>
	/// Sets every pooled line to zero vertices. The next Update redraws the enabled graphs from
	/// graphList.
	/// </summary>
	void ClearLine()
	{
		if( lineObjectList.Count > 0 )
		{
			for( int i = 0; i < lineObjectList.Count; ++i )
			{
				LineRenderer lr = lineObjectList[i].GetComponent<LineRenderer>();
				
				lr.SetVertexCount(0);
			}
		}
	}
	private void OnEnable()
	{

	}
	
	void Update()
	{
		// With drawTime 3 at 60 fps, each frame adds about 0.0167 / 3 ≈ 0.0056, so drawRate
		// reaches 1 after 3 seconds. A drawTime of 0 or less shows everything at once.
		if( drawTime > 0 )
		{
			if( drawRate < 1.0f )
			{
				drawRate += Time.deltaTime / drawTime;
				
				if( drawRate > 1.0f )
				{
					drawRate = 1.0f;
				}
			}
		}
		else
		{
			drawRate = 1.0f;
		}
		
		UpdateLineRenderer();
	}
	
	void UpdateLineRenderer()
	{
		// update viewport area
		float targetWidth = ( lineRectObj2.transform.position.x - lineRectObj1.transform.position.x );
		float targetHeight = ( lineRectObj2.transform.position.y - lineRectObj1.transform.position.y );
		
		float targetX = lineRectObj1.transform.position.x;
		float targetY = lineRectObj1.transform.position.y;

	
		// update graph, update points are within drawMax
		float xRate = targetWidth / (float)maxX;
		float yRate = targetHeight / maxY; 

		float drawMax = maxX * drawRate;
		
		// Counts only the graphs that are actually drawn, so disabled or too-short graphs don't
		// use up a pooled renderer.
		int index = 0;

		foreach( GraphData graph in graphList )
		{
			if( graph.isEnable && graph.vertices.Count > 1 )
			{
                LineRenderer lr = lineObjectList[index].GetComponent<LineRenderer>();
					int count = 0;
					
				// The vertex count must be set before SetPosition. It counts the revealed
				// vertices, which form a prefix because x rises with the index.
				for( int i = 0; i < graph.vertices.Count; ++i )
				{
					if( graph.vertices[i].x <= drawMax )
					{
						++count;
					}
				}
				
				lr.SetVertexCount(count);
				
				lr.SetColors( graph.color, graph.color );

                for (int i = 0; i < graph.vertices.Count; ++i)
				{
					if( graph.vertices[i].x <= drawMax )
					{
						float viewportX = ( graph.vertices[i].x - minX ) * xRate + targetX;
						float viewportY = ( graph.vertices[i].y - minY ) * yRate + targetY;

						Vector3 vecWorldPoint = new Vector3( viewportX, viewportY, lineZ );
						lr.SetPosition( i, vecWorldPoint );

                        // Each death whose nTime equals this vertex index gets a marker, and the
                        // marker is shown only once the line has been revealed that far.
                        for (int j = 0; j < DeadDataList.Count; ++j)
                        {
                            if (DeadDataList[j].nTime == i)
                            {
                                // Works in local space. The rectangle's local width is split into
                                // 180 steps, so i = 90 puts the marker halfway across.
                                float DeadPositionX = lineRectObj1.transform.localPosition.x + (lineRectObj2.transform.localPosition.x - lineRectObj1.transform.localPosition.x) / 180 * i;//180 벡터당 x축 거리...
                                // The y position uses the fixed factor 277 on the vertex value and
                                // ignores yRate and minY.
                                float DeadPositionY = lineRectObj1.transform.localPosition.y + 277 * graph.vertices[i].y;

                                // Only the red and blue sides get markers. nIndex 0 selects the
                                // child "…/1", and that child must exist or the call to gameObject
                                // throws.
                                if (DeadDataList[j].TeamSide == ETEAM_SIDE.ETEAMSIDE_RED)
                                {
                                    GameObject TARGETING_info = DeathPointObj.transform.Find(string.Format("Obj_Red/{0}", DeadDataList[j].nIndex + 1)).gameObject;
                                    TARGETING_info.transform.localPosition = new Vector3(DeadPositionX, DeadPositionY, -10);
                                    TARGETING_info.SetActive(true);
                                }
                                else if (DeadDataList[j].TeamSide == ETEAM_SIDE.ETEAMSIDE_BLUE)
                                {
                                    GameObject TARGETING_info = DeathPointObj.transform.Find(string.Format("Obj_Blue/{0}", DeadDataList[j].nIndex + 1)).gameObject;
                                    TARGETING_info.transform.localPosition = new Vector3(DeadPositionX, DeadPositionY, -10);
                                    TARGETING_info.SetActive(true);
                                }
                            }
                        }
					}
					else
					{
						// Stops at the first vertex past the cutoff. This relies on x ascending.
						break;
					}
				}
				
				++index;
			}
		}
	}
	
	void OnPostRender()	// post render function for directx
	{
		return;
	}


    /// <summary>
    /// Deactivates all five red and all five blue markers. All ten children must exist under
    /// DeathPointObj.
    /// </summary>
    public void DeadSpriteEnabled()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject TARGETING_info = DeathPointObj.transform.Find(string.Format("Obj_Red/{0}", i + 1)).gameObject;
            TARGETING_info.SetActive(false);
            TARGETING_info = DeathPointObj.transform.Find(string.Format("Obj_Blue/{0}", i + 1)).gameObject;
            TARGETING_info.SetActive(false);
        }

    }

    /// <summary>
    /// Always builds 180 vertices with x from 0 to 179. Shorter input is padded with its last
    /// value: [3,5] gives (0,3), (1,5), (2,5) … (179,5). Entries past index 179 are dropped. Empty
    /// input returns before the death list is touched. Otherwise the markers are hidden, and the
    /// next Update reshows the ones that match.
    /// </summary>
    public void AddGraphData(List<float> inData, Color inColor, List<stBTEvent_DeadData> deadData)
	{
		if( inData.Count == 0)
			return;
		
		GraphData graphData = new GraphData();
		
		graphData.color = inColor;
		
		graphData.vertices.Capacity = inData.Count;

        for (int i = 0; i < 180; ++i)
        {
            if (i < inData.Count)
            {
                graphData.vertices.Add(new Vector2(i, (inData[i])));
            }
            else
            {
                graphData.vertices.Add(new Vector2(i, (inData[inData.Count - 1])));
            }
        }


        // Clear
        DeadDataList = deadData;
        DeadSpriteEnabled();


		AddGraph(graphData);
	}
	
	/// <summary>
	/// Appends without clearing. The graph appears on the next Update at the current drawRate.
	/// </summary>
	public void AddGraph(GraphData graphData)
	{
		graphList.Add(graphData);
	}
	
	/// <summary>
	/// List.RemoveAt throws for an index outside the list. The lines are emptied because later
	/// graphs shift down to earlier renderers.
	/// </summary>
	public void RemoveGraph(int index)
	{
		graphList.RemoveAt(index);

		ClearLine();
	}

	/// <summary>
	/// Sets drawTime to 3 seconds over any value set elsewhere, and resets drawRate so the next
	/// graphs animate in from the left.
	/// </summary>
	public void ClearGraph()
	{
		graphList.Clear();
		drawTime = 3.0f;
		drawRate = 0.0f;

		ClearLine();
	}

	/// <summary>
	/// An index at or beyond the count is ignored. Clearing the lines stops a disabled graph's
	/// renderer from keeping stale vertices.
	/// </summary>
	public void EnableGraph(int index, bool bEnable)
	{
		if( index < graphList.Count )
		{
			graphList[index].isEnable = bEnable;

			ClearLine();
		}
	}
	
	public void UpdateViewport()
	{
	}
}
