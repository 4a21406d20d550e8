using UnityEngine;

[AddComponentMenu("RPGM/UI/Initialize Position")]
public class Script_InitializePosition : MonoBehaviour
{
	public float		XWidth;
	public float		YWidth;
	public float		ZWidth;
	
	// Use this for initialization
	void Start()
	{
		float xModify = Random.Range(-XWidth, XWidth);		// 옆으로의 폭
		float yModify = Random.Range(-YWidth, YWidth);		// 위ㅗ의 폭
		float zModify = Random.Range(-ZWidth, ZWidth);		// 앞으로의 폭
		
		Vector3 tmpPos = gameObject.transform.localPosition;
		tmpPos.x += xModify;
		tmpPos.y += yModify;
		tmpPos.z += zModify;
		gameObject.transform.localPosition = tmpPos;
	}

	// Update is called once per frame
	void Update()
	{
	
	}
}
