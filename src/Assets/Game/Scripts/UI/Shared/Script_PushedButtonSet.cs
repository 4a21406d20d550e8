/*
 * Keeps one of three assigned objects active to show a button's normal, hover or pushed state.
 * OnHover and OnPress change State, and SetObjectState switches the objects to match.
 */
using UnityEngine;

[AddComponentMenu("RPGM/UI/Pushed Button Set")]
public class Script_PushedButtonSet : MonoBehaviour
{
	private PushedState	State;
	
	public GameObject	Normal;
	public GameObject	Over;
	public GameObject	Pushed;

	public enum PushedState
	{
		Normal = 0,
		Over,
		Pushed,
	}
	
	// Use this for initialization
	void Start()
	{
		State	=	PushedState.Normal;
		SetObjectState();
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	private void OnHover(bool isOver)
	{
		// While the button is pushed, hover changes are ignored so the pushed look stays.
		if( State == PushedState.Pushed )
			return;
		
		if (isOver)
		{
			State	=	PushedState.Over;
			SetObjectState();			
		}
		else
		{
			State	=	PushedState.Normal;
			SetObjectState();
		}
	}
	
	void OnPress (bool pressed)
	{
		if (pressed)
		{
			// 꾸욱 눌렀을 때.
			if( State == PushedState.Pushed )
			{
				// A press on a pushed button turns it to Over, since the pointer is still on it.
				State	=	PushedState.Over;
			}
			else
			{
				State	=	PushedState.Pushed;
			}
			SetObjectState();
		}
	}

	private void SetObjectState()
	{
		if( State == PushedState.Normal )
		{
			// Unassigned objects are skipped.
			if ( Normal )	Normal.SetActive( true );
			if ( Over )		Over.SetActive( false );
			if ( Pushed )	Pushed.SetActive( false );
			
		}
		else if( State == PushedState.Over )
		{
			if ( Normal )	Normal.SetActive( false );
			if ( Over )		Over.SetActive( true );
			if ( Pushed )	Pushed.SetActive( false );
		}
		else if( State == PushedState.Pushed )
		{
			if ( Normal )	Normal.SetActive( false );
			if ( Over )		Over.SetActive( false );
			if ( Pushed )	Pushed.SetActive( true );
		}
	}
}
