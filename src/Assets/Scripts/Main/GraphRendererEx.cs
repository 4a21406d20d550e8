/*
 * Draws several kinds of time series as animated lines into a rectangle marked by two scene
 * objects, using a pool of cloned LineRenderer objects. Each AddGraphData overload turns a
 * different event list into a GraphData with a type code. UpdateLineRenderer uses that code to
 * choose how y is scaled. Update advances drawRate over drawTime seconds and redraws every frame.
 * Pooled renderers left unused in a frame are emptied in that same frame, so removing or disabling
 * a graph needs no explicit clearing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GraphRendererEx : MonoBehaviour
{	
    /// <summary>
    /// One series. count is read only for type 1, where it sets the y divisor. The overloads assign
    /// type 1 for HP, 2 for aggro order, 3 for skill casting and 4 for plain float lists.
    /// </summary>
    public class GraphData
    {
        public int count;
        public int type = 1;    // 1 == HP, 2 == PowerUp, 3 == AggroOrder, 4 == SkillCasting
        public bool isEnable = true;
        public Color color = Color.white;
        public List<Vector2> vertices = new List<Vector2>();
    }

    static Material _lineMaterial;
    Camera _camera;
	
	public Rect graphArea;	// graph drawing area
	
	public float minX;
	public float minY;
	public float maxX;
	public float maxY;
	
	public float drawTime;	// graph drawing time ( 0 means instantly drawing, other means accumulated drawing for seconds )

	
	List<GraphData> graphList = new List<GraphData>();
	
	float drawRate;

    /// <summary>
    /// Pool size. Each enabled graph with more than one vertex takes the next renderer, so this
    /// limits how many can be drawn at once.
    /// </summary>
    public int MaxLineObjectCount = 10;
	public GameObject lineObj;
	
	/// <summary>
	/// lineRectObj1 gives the world origin and depth. The offset to lineRectObj2 gives the plotting
	/// width and height.
	/// </summary>
	public GameObject lineRectObj1;
	public GameObject lineRectObj2;

	List<GameObject> lineObjectList = new List<GameObject>();
	float lineZ;

	void Start()
	{
		UpdateViewport();	// update viewport from camera parameters
		InitLineObject();
	}
	
	/// <summary>
	/// Builds the pool only when it is empty, and records the line depth. Any leftover template
	/// vertices are cleared on the first Update by the trailing loop in UpdateLineRenderer.
	/// </summary>
	void InitLineObject()
	{
		GameObject objParent = lineObj.transform.parent.gameObject;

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
	}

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
	
	/// <summary>
	/// drawRate keeps growing until it is clamped at 1. With drawTime 3 it reaches 1 after 3
	/// seconds. drawTime 0 or less shows everything at once.
	/// </summary>
	void Update()
	{
		if( drawTime > 0 )
		{
				drawRate += Time.deltaTime / drawTime;
				
				if( drawRate > 1.0f )
				{
					drawRate = 1.0f;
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
		
		// Counts the renderers used this frame. Disabled or single-vertex graphs are skipped
		// without taking one.
		int index = 0;

		foreach( GraphData graph in graphList )
		{
			if( graph.isEnable )
			{
				if( graph.vertices.Count > 1 )
				{
					LineRenderer lr = lineObjectList[index].GetComponent<LineRenderer>();
						int count = 0;
						
					// The vertex count must be set before positions are written. The counted
					// points form a prefix because x rises with the index.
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
                            float viewportX = 0;
                            float viewportY = 0;

                            // Type 1 divides y by count / 2 using integer division, and ignores
                            // minY: count 1000 gives 500, so y 250 maps to 0.5 * yRate. Types 2
                            // and 3 scale y by 0.2, so y 5 maps to 1.0 * yRate. Type 4 uses minY
                            // like the x axis. Any other type leaves x and y at 0.
                            if (graph.type == 1)
                            {
                                 viewportX = ( graph.vertices[i].x - minX ) * xRate + targetX;
                                 viewportY = ( graph.vertices[i].y / (graph.count / 2)) * yRate + targetY;
                            }
                            else if (graph.type == 2 || graph.type == 3)
                            {
                                viewportX = (graph.vertices[i].x - minX) * xRate + targetX;
                                viewportY = ((0.2f) * graph.vertices[i].y) * yRate + targetY;
                            }
                            else if (graph.type == 4)
                            {
                                viewportX = (graph.vertices[i].x - minX) * xRate + targetX;
                                viewportY = ( graph.vertices[i].y - minY ) * yRate + targetY;
                            }

							Vector3 vecWorldPoint = new Vector3( viewportX, viewportY, lineZ );

							lr.SetPosition( i, vecWorldPoint );

						}
						else
						{
							// Stops at the first point past the reveal cutoff. This relies on x
							// ascending.
							break;
						}
					}
					
					++index;
				}
			}
		}

		// Empties every renderer not claimed this frame, which is how removed or disabled graphs
		// disappear.
		for( int i = index; i < lineObjectList.Count; ++i )
			lineObjectList[i].GetComponent<LineRenderer>().SetVertexCount(0);
	}
	
	void OnPostRender()	// post render function for directx
	{
		return;
	}
	
	/// <summary>
	/// Adds a flat zero line of 180 points as type 1 with count 1000.
	/// </summary>
	public void AddGraphData(Color inColor)
	{
		GraphData graphData = new GraphData();

        graphData.type = 1;
        graphData.count = 1000;
		graphData.color = inColor;
		graphData.vertices.Capacity = 180;

        for (int i = 0; i < 180; ++i)
		{
			graphData.vertices.Add(new Vector2(i, 0));
		}

		AddGraph(graphData);
	}

    // HP, power 
    public void AddGraphData(List<stBTEvent_PPData> inData, Color inColor, int data)
	{
        GraphData graph = new GraphData();

        graph.type = 1;

		graph.count = data;

		graph.color = inColor;
		graph.vertices.Capacity = 180;
		
		if( inData.Count == 0 )
		{
            AddGraphData(inColor);
			return;
		}
		
		AddGraph(graph);

		return;
	}

    /// <summary>
    /// Builds a step line over 180 points. It expects events sorted by EventTime. Trace: order 2 at
    /// t=10 and order 1 at t=50 give 0 for points 0–9, 2 for 10–49, and 1 from 50 onward.
    /// </summary>
    public void AddGraphData(List<stBTEvent_AggroOrder> inData, Color inColor)
    {
        GraphData graph = new GraphData();

        graph.type = 2;

        graph.color = inColor;
        graph.vertices.Capacity = inData.Count;

        bool bHighOrder = false;
        int aggroCount = 0;
        
        for (int i = 0; i < 180; ++i)
        {             
            // aggroCount points at the next unconsumed event. An event whose whole-second time is
            // skipped or repeated is never matched here.
            if (inData.Count > 0 && i == (int)inData[aggroCount].EventTime)
            {
                graph.vertices.Add(new Vector2(i, (inData[aggroCount].AggroOrder)));

                ++aggroCount;
                // After the last event, the index stays on it and bHighOrder holds its order for
                // the rest of the line.
                if (aggroCount == inData.Count)
                {
                    aggroCount = (inData.Count - 1);
                    bHighOrder = true;
                }
                continue;
            }
            else if (i == 0)
            {
                graph.vertices.Add(new Vector2(i, 0));
                continue;
            }
            else if ( aggroCount == 0 )
            {
                graph.vertices.Add(new Vector2(i, 0));
                continue;
            }
            else if (bHighOrder)  
            {
                graph.vertices.Add(new Vector2(i, (inData[inData.Count - 1].AggroOrder)));
                continue;

            }

            // Between events, holds the order of the most recent event.
            graph.vertices.Add(new Vector2(i, (inData[aggroCount - 1].AggroOrder)));

        }

        AddGraph(graph);
    }

    // skill casting
    public void AddGraphData(List<stBTEvent_SkillCasting> inData, Color inColor)
    {
        GraphData graph = new GraphData();

        graph.type = 3;

        graph.color = inColor;
        graph.vertices.Capacity = 180;

        int i = 0;
        int count = 0;
        while (i < 180)
        {
            if (inData.Count == 0)
            {
                return;
            }

            // All events are used, so the last event's mana is held.
            if (inData.Count <= count)
            {
                graph.vertices.Add(new Vector2(i, (inData[count - 1].Mana)));
                ++i;
                continue;
            }

            // Writes one point per cast step and advances i along with it. This keeps each vertex
            // index equal to its x.
            if (i == (int)inData[count].EventTime)
            {
                int CastingAS = 0;
                while (CastingAS < (int)inData[count].CastingAS)
                {
                    graph.vertices.Add(new Vector2(i, (inData[count].Mana)));
                    ++i;
                    ++CastingAS;
                }
                ++count;
                continue;
            }

            if (count == 0)
            {
                graph.vertices.Add(new Vector2(i, 0));
                ++i;
                continue;
            }

            graph.vertices.Add(new Vector2(i, (inData[count - 1].Mana)));
            ++i;
        }
        AddGraph(graph);
    }

    // DPS, taunt
    public void AddGraphData(List<float> inData, Color inColor)
	{
        GraphData graph = new GraphData();

        graph.type = 4;

        graph.color = inColor;
        graph.vertices.Capacity = inData.Count;

        for (int i = 0; i < 180; ++i)
        {
            if (i < inData.Count)
            {
                graph.vertices.Add(new Vector2(i, (inData[i])));
            }
            else
            {
                graph.vertices.Add(new Vector2(i, (inData.Count > 0 ? inData[inData.Count - 1] : 0)));
            }
        }

        AddGraph(graph);
	}
	
	public void AddGraph(GraphData graphData)
	{
		graphList.Add(graphData);
	}
	
	/// <summary>
	/// RemoveGraph needs no line clearing, because the trailing loop empties the freed renderer
	/// next frame. List.RemoveAt throws for an index outside the list.
	/// </summary>
	public void RemoveGraph(int index)
	{
		graphList.RemoveAt(index);
	}

	/// <summary>
	/// Forces a 3-second reveal and restarts it from zero.
	/// </summary>
	public void ClearGraph()
	{
		graphList.Clear();
		drawTime = 3.0f;
		drawRate = 0.0f;

		ClearLine();
	}

	/// <summary>
	/// An index at or beyond the count is ignored. The renderer is released by the next frame's
	/// trailing loop.
	/// </summary>
	public void EnableGraph(int index, bool bEnable)
	{
		if( index < graphList.Count )
		{
			graphList[index].isEnable = bEnable;
		}
	}

	public void UpdateViewport()
	{
	}
}
