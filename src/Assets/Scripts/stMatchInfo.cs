/*
 * Holds one match entry: name, code and a five-slot job list.
 */
using UnityEngine;

using PD = ProtoDungeon;

public struct stMatchInfo
{
	public string Name;
	public int Code;
	public ECARD_JOB[] JobList;
	
	public stMatchInfo(bool bNew)
	{
		Name = string.Empty;
		Code = 0;
		JobList = new ECARD_JOB[5];
	}
}
