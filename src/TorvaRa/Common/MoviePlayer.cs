/*
 * Plays a sprite-frame animation on this object's SpriteRenderer. Play restarts from the first
 * frame, and Update moves on one frame each time the built-up time passes 1/framesPerSecond. The
 * frame list can be replaced, extended or emptied at runtime. Playback stops after the last frame
 * unless Loop is set.
 */
using UnityEngine;
namespace TorvaRa.Common{
public class MoviePlayer : MonoBehaviour {
	
	/// <summary>
	/// The sprite renderer that will display the movie
	/// </summary>
	private SpriteRenderer sRenderer;
	/// <summary>
	/// the movie frames
	/// </summary>
	public Sprite[] frames;

	/// <summary>
	/// the current frame
	/// </summary>
	private int frame;
	/// <summary>
	/// how to play the movie
	/// </summary>
	public float framesPerSecond = 24f;
	/// <summary>
	/// The frame delta.
	/// </summary>
	private float framesDelta;
	/// <summary>
	/// it is playing
	/// </summary>
	private bool playing;
	/// <summary>
	/// does it loop
	/// </summary>
	public bool Loop;

	/// <summary>
	/// The frame timer.
	/// </summary>
	private float frameTimer;

	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Start the video play.
	/// </summary>
	public void Play(){
		// This is worked out only here, so a change to framesPerSecond takes effect at the next
		// Play; at 24 fps it is about 0.0417 s.
		framesDelta = 1f / framesPerSecond ;
		Debug.Log("Frames delta = " + framesDelta);
		playing = true;
		frame = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(!playing)
			return;
		
		frameTimer += Time.deltaTime;
		
		if(frameTimer >= framesDelta){
			// Subtracting keeps the leftover time so timing stays even, but at most one frame is
			// advanced per Update, even after a long frame.
			frameTimer -= framesDelta;
			frame++;
		}
		
		// Past the end, a looping movie wraps to 0; otherwise playing is cleared and the last
		// sprite shown stays on screen.
		if(frame >= frames.Length){
			if(!Loop){
				playing = false;				
			}else{
				frame = 0;
			}
		}
		if(playing && frames.Length > 0)
			sRenderer.sprite = frames[frame];
	}

	/// <summary>
	/// Replaces the sprites.
	/// </summary>
	/// <param name="sprites">Sprites.</param>
	public void ReplaceSprites(Sprite[] sprites){
		frames = sprites;
	}
	/// <summary>
	/// Adds the sprites.
	/// </summary>
	/// <param name="sprites">Sprites.</param>
	public void AddSprites(Sprite[] sprites)
	{
		int newCount = frames.Length + sprites.Length;
		Sprite[] newFrames = new Sprite[newCount];
		for(int i = 0 ; i < frames.Length; i ++)
		{
			newFrames[i] = frames[i];
		}
		for(int i = 0 ; i < sprites.Length; i ++)
		{
			newFrames[i + frames.Length] = sprites[i];
		}
		frames = newFrames;

		Debug.Log("Adding "+ sprites.Length + " sprites");
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		frames = new Sprite[0];
	}
}
}
