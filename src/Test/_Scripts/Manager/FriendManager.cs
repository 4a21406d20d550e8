/*
 * Keeps one in-memory friend list, reached through the Instance singleton, which finds or creates
 * its host object. AddFriend and AddFriendList copy server user briefs into entries, and GetFriend
 * scans the same list by id or nickname.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class FriendManager : MonoBehaviour {

	public FriendManager() {}

	static FriendManager _instance = null;
	
	bool bInitedManager = false;

	
	List<stFriend_Player> FriendList = new List<stFriend_Player>();
	int PlayFloor;
	
	// Use this for initialization
	public void Awake()
	{
		
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static FriendManager Instance 
	{
		get
		{
			if (_instance == null)
			{
				// Reuses any FriendManager already in the scene, and builds a new GameObject only
				// when none exists.
				_instance = (FriendManager)FindObjectOfType(typeof(FriendManager));
				
				if (_instance == null)
				{
					GameObject container = new GameObject();
					container.name = "FriendManager";
					_instance = container.AddComponent(typeof(FriendManager)) as FriendManager;
				}
			}
			
			return _instance;
		}
	}
	
	void OnApplicationQuit()
	{
		// Clears the static reference, so the next Instance access searches or creates again.
		_instance = null;
	}
	
	public void AddFriend( stFriend_Player friend )
	{
		FriendList.Add( friend );
	}
	
	public void AddFriend( GameUserBrief Briefs )
	{
		stFriend_Player friend = new stFriend_Player();
		friend.GameId = Briefs.nGameId;
		friend.NickName = Briefs.szNickName;
		
		FriendList.Add( friend );
	}
	
	public void AddFriendList( List<GameUserBrief> Briefs )
	{
		// Replaces rather than merges, so an empty Briefs leaves no friends.
		ClearFriendList();
		for( int i = 0; i < Briefs.Count; i++ )
		{
			stFriend_Player friend = new stFriend_Player();
			friend.GameId = Briefs[i].nGameId;
			friend.NickName = Briefs[i].szNickName;
			
			AddFriend( friend );
		}
	}
	
	public void ClearFriendList()
	{
		FriendList.Clear();
	}
	
	public List<stFriend_Player> GetFriendList()
	{
		// Returns the live list, so caller edits change the manager's contents.
		return FriendList;
	}
	
	public stFriend_Player GetFriend( int GameId )
	{
		// Linear scan in which the earliest added duplicate wins.
		for( int i = 0; i < FriendList.Count; i++ )
		{
			if( FriendList[i].GameId == GameId )
			{
				return FriendList[i];
			}
		}
		
		// A miss returns a new entry with GameId -1 rather than null.
		stFriend_Player empty = new stFriend_Player();
		empty.GameId = -1;
		return empty;
	}
	
	public stFriend_Player GetFriend( string NickName )
	{
		for( int i = 0; i < FriendList.Count; i++ )
		{
			if( FriendList[i].NickName == NickName )
			{
				return FriendList[i];
			}
		}
		
		stFriend_Player empty = new stFriend_Player();
		empty.GameId = -1;
		return empty;
	}
	
}
