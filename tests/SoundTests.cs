/*
 * Exercises the sound manager's voice pool, its stop calls and pitch rules, and the music
 * controller. PlaySoundEffect returns the voice it used, so tests compare voices by reference and
 * read each voice's AudioSource. Logged "sound" lines count how often the music track starts.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	static SoundEffectManager Sounds { get { return SoundEffectManager.Instance; } }
	static AudioSource Source(SoundEffectController voice) { return voice.GetComponent<AudioSource>(); }

	[Fact]
	public void VoicesAreReusedInTurnAndWhenAllAreBusyTheLastOneCheckedIsCut()
	{
		Start("Main", 2);
		SoundEffectController[] voices = new SoundEffectController[8];
		// Eight plays take eight distinct voices. With every voice busy, the next play reuses
		// voices[7], the last one checked in a full lap from the cursor. A second later the voices
		// are idle, and reuse starts again at voices[0], then voices[1].
		for (int i = 0; i < voices.Length; i++) voices[i] = Sounds.PlaySoundEffect(SoundEffectID.Pop);
		Assert.Equal(8, new System.Collections.Generic.HashSet<SoundEffectController>(voices).Count);

		// A full lap from the cursor finds no idle voice: the last one checked is cut.
		Assert.Same(voices[7], Sounds.PlaySoundEffect(SoundEffectID.Gift));
		Assert.Equal(SoundEffectID.Gift, voices[7].ID);

		Run(1);
		Assert.Same(voices[0], Sounds.PlaySoundEffect(SoundEffectID.Pop));
		Assert.Same(voices[1], Sounds.PlaySoundEffect(SoundEffectID.Pop));
	}

	[Fact]
	public void StoppingSparesUnstoppableVoicesStopAllFalseStopsAtOnceAndAFadeOnlyLowersTheVolume()
	{
		Start("Main", 2);
		// The true argument makes this voice survive both StopSoundEffect by ID and
		// StopAllSoundEffects. Stop-all with false stops the other voice at once. With true it
		// only fades the volume to 0, and the voice keeps playing.
		SoundEffectController kept = Sounds.PlaySoundEffect(SoundEffectID.LSMotorLoop, true);
		SoundEffectController stopped = Sounds.PlaySoundEffect(SoundEffectID.LSMotorLoop);
		Sounds.StopSoundEffect(SoundEffectID.LSMotorLoop);
		Assert.True(kept.IsPlaying);
		Assert.False(stopped.IsPlaying);

		SoundEffectController loop = Sounds.PlaySoundEffect(SoundEffectID.WreckingBallIdle);
		Sounds.StopAllSoundEffects(false);
		Assert.False(loop.IsPlaying);
		Assert.True(kept.IsPlaying);

		loop = Sounds.PlaySoundEffect(SoundEffectID.WreckingBallIdle);
		Sounds.StopAllSoundEffects(true);
		Run(0.5f);
		Assert.True(loop.IsPlaying);
		Assert.Equal(0f, Source(loop).volume);
		Assert.Equal(1f, Source(kept).volume);
	}

	[Fact]
	public void ThePitchClimbsOnFastRepeatsUpToOneAndAHalfAndStartsAgainAfterAPause()
	{
		Start("Main", 2);
		float[] pitches = new float[150];
		// Each quick repeat raises the pitch by 0.005: 1, 1.005, 1.01. It reaches the 1.5 cap at
		// the 101st play (1 + 100 × 0.005) and holds there. A 0.3 s pause resets it to 1.
		for (int i = 0; i < pitches.Length; i++) pitches[i] = Source(Sounds.PlaySoundEffect(SoundEffectID.CoinPickup)).pitch;

		Assert.Equal(new[] { 1f, 1.005f, 1.01f }, new[] { pitches[0], pitches[1], pitches[2] });
		Assert.Equal(1.5f, pitches[149], 3);
		Run(0.3f);
		Assert.Equal(1f, Source(Sounds.PlaySoundEffect(SoundEffectID.CoinPickup)).pitch);
	}

	[Fact]
	public void TheShepardPitchStepsAsWritten()
	{
		Start("Main", 2);
		// Expected pitch is 1.05946 to the power (semitone − 6). For example, 6 gives 1 and 1
		// gives about 0.749. The S key steps the Tones source through the same values, one step
		// per 0.2 s.
		int[] semitones = { 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 8, 9, 10, 11, 8 };
		foreach (int semitone in semitones)
		{
			Assert.Equal(Mathf.Pow(1.05946f, semitone - 6), Source(Sounds.PlaySoundEffect(SoundEffectID.Coin2)).pitch, 4);
		}

		AudioSource tones = GameObject.Find("Tones").GetComponent<AudioSource>();
		Host.Key(KeyCode.S);
		Assert.Equal(Mathf.Pow(1.05946f, 1 - 6), tones.pitch, 4);
		Run(0.2f);
		Assert.Equal(Mathf.Pow(1.05946f, 2 - 6), tones.pitch, 4);
	}

	[Fact]
	public void MusicFadesTheOldTrackOutAndTheNewInAndTheTrackPlayingIsLeftAlone()
	{
		Start("Main", 2);
		AudioSource track = GameObject.Find("Music").GetComponent<AudioSource>();

		// The fade-in is expected to be part way after 0.25 s and full by 0.75 s. A second
		// PlayMusic leaves the volume and logs no second start. StopMusic fades the track out
		// before stopping it.
		MusicController.Instance.PlayMusic();
		Run(0.25f);
		Assert.True(track.isPlaying);
		Assert.InRange(track.volume, 0.3f, 0.7f);
		Run(0.5f);
		Assert.Equal(1f, track.volume);

		MusicController.Instance.PlayMusic();
		Run(0.1f);
		Assert.Equal(1f, track.volume);
		Assert.Single(EngineHost.Lines.FindAll(l => l == "sound InGameMusic"));

		MusicController.Instance.StopMusic();
		Run(0.25f);
		Assert.True(track.isPlaying && track.volume < 0.7f);
		Run(0.5f);
		Assert.False(track.isPlaying);
	}
}
