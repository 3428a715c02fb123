/*
 * Checks the opening scene: an intro movie plays on a GUITexture with its own audio clip, inset
 * down by half the screen height. Afterwards a fade object reaches full alpha and the next two
 * scenes load in turn.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void IntroPlaysFittedThenFadesOutAndLoadsTheNextScenes()
	{
		Game.Start(0);
		Game.Run("frames 1");
		GameObject movie = GameObject.Find("introMovie");
		GUITexture screen = (GUITexture)movie.GetComponent(typeof(GUITexture));
		Assert.True(((MovieTexture)screen.texture).isPlaying);
		AudioSource sound = (AudioSource)movie.GetComponent(typeof(AudioSource));
		Assert.True(sound.isPlaying);
		Assert.Same(((MovieTexture)screen.texture).audioClip, sound.clip);
		Assert.Equal(-Screen.height / 2, screen.pixelInset.y);

		// Still scene 0 after 251 frames. The fade is full by 331, scene 1 has loaded by 481 and
		// scene 2 by 961.
		Game.Run("frames 250");
		Assert.Equal(0, Application.loadedLevel);
		SpriteRenderer fade = Game.Find<SpriteRenderer>("FadeObject");
		Game.Run("frames 80");
		Assert.Equal(1f, fade.color.a);
		Game.Run("frames 150");
		Assert.Equal(1, Application.loadedLevel);
		Game.Run("frames 480");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Engine.errors);
	}
}
