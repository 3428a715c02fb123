/*
 * Plays a movie from Resources on a GUITexture, with its sound on the attached AudioSource. Awake
 * loads the movie named by movieName, takes its audio track and sizes the texture inset from the
 * screen and movie sizes. Start assigns the texture and starts picture and sound together.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(GUITexture))]
[RequireComponent(typeof(AudioSource))]
public class PlayVideoFit : MonoBehaviour
{
	private GUITexture videoGUItex;
	private MovieTexture mTex;
	private AudioSource movieAS;
	public string movieName;
	
	public virtual void Awake()
	{
		this.videoGUItex = (GUITexture)this.GetComponent(typeof(GUITexture));
		this.movieAS = (AudioSource)this.GetComponent(typeof(AudioSource));
		this.mTex = (MovieTexture)Resources.Load(this.movieName);
		this.movieAS.clip = this.mTex.audioClip;
		// Traced for a 1920×1080 screen and a 4:3 movie: height times aspect is 1440, wideFactor
		// is -480 and the x offset works out to 1200.
		float wideFactor = -(Screen.width - Screen.height * (this.mTex.width / (float)this.mTex.height));
		float wideFactorHalfOnEachSide = (Screen.width - wideFactor) / 2;
		this.videoGUItex.pixelInset = new Rect(wideFactorHalfOnEachSide, -Screen.height / 2, wideFactor, 0);
	}
	
	public virtual void Start()
	{
		this.videoGUItex.texture = this.mTex;
		this.mTex.Play();
		this.movieAS.Play();
	}
	
	public virtual void Main()
	{
	}
}
