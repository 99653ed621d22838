using UnityEngine;

public class PlayerInput : MonoBehaviour
{
	//
	//   Private Members
	//
	
	private Player mPlayer;
	
	//
	//   Unity callbacks
	//
	
	void Awake()
	{
		// Cache ourselves for speed
		mPlayer = GetComponent<Player>();		
	}
	
	/// <summary>
	/// Hooked in Start rather than Awake so the game singleton exists first.
	/// </summary>
	void Start()
	{
		// Wait for the game to start in order to find our hud
		Game.sInstance.HandleGameStart += OnGameStart;
	}
	
	//
	//   Event responses
	//
	
	void OnGameStart()
	{
		// Build our input hook up
		NoButton button;
		
		// Buttons are found by absolute scene path when the game starts, since the HUD exists only
		// from then on.
		button = transform.Find("/PlayerInput/ButtonDown").GetComponent<NoButton>();
		button.HandleButtonTriggered += OnButtonDown;
		
		button = transform.Find("/PlayerInput/ButtonUp").GetComponent<NoButton>();
		button.HandleButtonTriggered += OnButtonUp;
		
		// Support keyboard press during debug
		if (Application.isEditor)
		{
			mPlayer.HandleBrake += OnBrake;
			
			NoKey.AddEvent(KeyCode.DownArrow, NoKey.Type.kDown, OnButtonDown);
			NoKey.AddEvent(KeyCode.DownArrow, NoKey.Type.kUp, OnButtonUp);
		}
	}
	
	void OnBrake()
	{
		// We can turn off our keyboard support when the game ends
		NoKey.RemoveAllEvents();
	}
	
	void OnButtonDown()
	{
		mPlayer.FireInputDown();
	}
	
	void OnButtonUp()
	{
		mPlayer.FireInputUp();
	}
}
