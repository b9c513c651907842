/*
 * Drives the game end to end through Host.Command, as a user would type, and checks scene names,
 * object positions, clips and log output. Each test writes its songs as WAV files into a fresh
 * temporary dataPath, which the constructor sets before Host.Start and Dispose deletes. Parallel
 * runs are turned off because the engine, Application.dataPath and the console are static and
 * shared by all tests. Every command runs one frame of 0.02 s on top of any "frames N", so a
 * test's frame counts add one per command.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host example, as a user types at it.
public class GameTests : IDisposable
{
    /// <summary>
    /// At 1000 samples a second and 0.02 s a frame, a song advances 20 samples each frame.
    /// </summary>
    const int Rate = 1000;

    public GameTests()
    {
        // Songs go to Resources under this folder, where the menu looks for the typed file name.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));
        Host.Start();
    }

    public void Dispose() => Directory.Delete(Application.dataPath, true);

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    /// <summary>A mono WAV file in Resources/ whose samples alternate between +amplitude and -amplitude.</summary>
    static void Song(string name, int samples, float amplitude, int rate = Rate)
    {
        using var writer = new WaveFileWriter(Path.Combine(Application.dataPath, "Resources", name), new WaveFormat(rate, 16, 1));
        // Every sample has the absolute value of the amplitude, so a song of 0.25 is measured as
        // 0.25 in the loudness test.
        for (int i = 0; i < samples; i++) writer.WriteSample(i % 2 == 0 ? amplitude : -amplitude);
    }

    static void Round(int samples, float amplitude, int rate = Rate)
    {
        Song("song.wav", samples, amplitude, rate);
        // Each command adds a frame: the key leaves the title, the text and clicks pick the song
        // and start the round, and "frames 1" runs two more, so a round has run two frames when
        // Round returns.
        Run("key Return", "type song.wav", "click LoadMusic", "click LoadMain", "frames 1");
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Heights of the cloned columns, in the order they were created.
    /// </summary>
    static float[] Springs() => Engine.Objects.Where(o => o.name == "WaterColumn(Clone)").Select(o => o.transform.position.y).ToArray();

    [Fact]
    public void TitleLeavesOnEitherEnterKey()
    {
        // Without a key, six frames leave the title as it is.
        Run("frames 5");
        Assert.Equal("Title", Engine.Scene);
        Run("key Return");
        Assert.Equal("Choose Music Menu", Engine.Scene);
        Host.Start();
        Run("key KeypadEnter");
        Assert.Equal("Choose Music Menu", Engine.Scene);
    }

    [Fact]
    public void MenuLoadsTheTypedSongFromResources()
    {
        Song("song.wav", 3000, 0.5f);
        var log = new StringWriter();
        var output = Console.Out;
        // Debug.Log writes to the console, so swapping Console.Out captures the loading line
        // checked at the end.
        Console.SetOut(log);
        Run("key Return", "type missing.wav", "click LoadMusic", "frames 3");
        // A name that is not in Resources leaves the source with no clip.
        Assert.Null(Find<MusicSourceScript>("MusicSource").source.clip);
        Run("type song.wav", "click LoadMusic");
        string path = Application.dataPath + "/Resources/song.wav";
        var clip = Find<MusicSourceScript>("MusicSource").source.clip;
        Assert.Equal(3000, clip.samples);
        Assert.Equal(path, Find<Text>("Debug").text);
        Console.SetOut(output);
        Assert.Contains("loading " + path, log.ToString());
    }

    [Fact]
    public void LoadMainPlaysTheChosenClip()
    {
        Round(3000, 0.5f);
        Run("frames 10");
        Assert.Equal("GGJ", Engine.Scene);
        var source = Find<AudioSourceLoudnessTester>("Water").audioSource;
        Assert.Same(Find<MusicSourceScript>("MusicSource").music, source.clip);
        Assert.True(source.timeSamples > 0);
    }

    [Fact]
    public void LoudnessIsMeasuredAndTheRoundEndsWithTheSong()
    {
        Round(3000, 0.25f);
        Assert.Equal(0.25, Find<AudioSourceLoudnessTester>("Water").clipLoudness, 3);
        // (3000 - 512) samples at 20 a frame take 125 frames; Round has run 2.
        Run("frames 115");
        // "frames 115" runs 116 frames, 118 in all, short of 125; "frames 10" adds 11, reaching
        // 129.
        Assert.Equal("GGJ", Engine.Scene);
        Run("frames 10");
        Assert.Equal("Win", Engine.Scene);

        Host.Start();
        // After the restart no song has been chosen, and a round started this way ends in Win
        // within these frames.
        Run("key Return", "click LoadMain", "frames 1");
        Assert.Equal("Win", Engine.Scene);

        // At 20.5 samples a frame, 2488 are reached in 122 frames, not in 125.
        Host.Start();
        // At 1025 samples a second a frame is 20.5 samples; Round runs 2 frames and "frames 118"
        // runs 119, 121 in all, so the one frame of "frames 0" reaches 122.
        Round(3000, 0.25f, 1025);
        Run("frames 118");
        Assert.Equal("GGJ", Engine.Scene);
        Run("frames 0");
        Assert.Equal("Win", Engine.Scene);
    }

    [Fact]
    public void LoudSongRaisesWavesAtTheRightEndAndSilenceDoesNot()
    {
        Round(3000, 0.8f);
        Run("frames 5");
        // The range 14..19 takes five entries, indices 14 through 18; at least one of them has
        // moved.
        Assert.Contains(Springs()[14..19], y => Math.Abs(y) > 0.01f);

        Host.Start();
        Round(3000, 0);
        Run("frames 5");
        Assert.All(Springs(), y => Assert.Equal(0, y));
    }

    [Fact]
    public void LiftedSpringSwingsBack()
    {
        Round(3000, 0);
        var column = GameObject.Find("WaterColumn(Clone)").transform;
        // One column is lifted to y = 1, and eleven frames must bring it back within half a unit.
        column.position = new Vector3(column.position.x, 1);
        Run("frames 10");
        Assert.InRange(column.position.y, -0.5f, 0.5f);

        // Water placed higher rests where it is placed.
        Host.Start();
        Song("song.wav", 3000, 0);
        // Without Round's trailing frames, GGJ has just been built and none of its scripts has had
        // Start yet, so the water moves before any of them run.
        Run("key Return", "type song.wav", "click LoadMusic", "click LoadMain");
        GameObject.Find("Water").transform.position = new Vector3(0, 2);
        Run("frames 50");
        // The third argument compares to three decimals.
        Assert.All(Springs(), y => Assert.Equal(2, y, 3));
    }

    [Fact]
    public void MeteorsSpawnAfterTheFirstDelayAboveTheWater()
    {
        Round(5000, 0.5f);
        // 93 frames in all are 1.86 s of engine time, under the spawner's initialDelay of 2; after
        // 71 more, 164 frames or 3.28 s, two meteors exist.
        Run("frames 90");
        Assert.Null(GameObject.Find("Meteor(Clone)"));
        Run("frames 70");
        var spawner = GameObject.Find("MeteorSpawner").transform.position;
        var meteors = Engine.Objects.Where(o => o.name == "Meteor(Clone)").Select(o => o.transform.position).ToArray();
        Assert.Equal(2, meteors.Length);
        Assert.All(meteors, p => Assert.Equal(spawner.y, p.y));
        Assert.All(meteors, p => Assert.InRange(p.x, spawner.x, spawner.x + 10));
    }

    [Fact]
    public void MeteorSinksAfterWaterAndBreaksOnThePlayer()
    {
        Round(5000, 0.5f);
        Run("frames 100");
        var meteor = GameObject.Find("Meteor(Clone)");
        // After 102 frames, 2.04 s, the first meteor exists; hitting the water hides it at once
        // but leaves its layer at 0.
        Run("collide Meteor(Clone) WaterColumn(Clone)");
        Assert.False(meteor.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, meteor.layer);
        // Twenty-six frames are 0.52 s, just past the 0.5 colliderDestroyDelay set in BuildRound.
        Run("frames 25");
        Assert.Equal(8, meteor.layer);
        // The implicit bool conversion turns false once the object is destroyed.
        Assert.True(meteor);
        Run("frames 50");
        Assert.False(meteor);

        // By now the first clone is gone, so Find returns a later one.
        var next = GameObject.Find("Meteor(Clone)");
        Run("collide Meteor(Clone) Player");
        Assert.False(next);
    }

    [Fact]
    public void OnlyWaterTouchingThePlayerLoses()
    {
        Round(5000, 0.5f);
        // A meteor's collider touching the player does not end the round.
        Run("frames 100", "trigger Player Meteor(Clone)");
        Assert.Equal("GGJ", Engine.Scene);
        Run("trigger Player WaterColumn(Clone)");
        Assert.Equal("Lose", Engine.Scene);
    }

    [Fact]
    public void ResultScreenReplaysOrReturnsToANewSong()
    {
        Round(3000, 0.5f);
        var music = GameObject.Find("MusicSource");
        Run("trigger Player WaterColumn(Clone)", "click PlayAgain");
        Assert.Equal("GGJ", Engine.Scene);
        // PlayAgain starts GGJ again with the same MusicSource object, so it outlives the scene
        // change.
        Assert.Same(music, GameObject.Find("MusicSource"));

        Song("other.wav", 4000, 0.5f);
        Run("frames 1", "trigger Player WaterColumn(Clone)", "click ReturnToMusicSelect");
        Assert.Equal("Choose Music Menu", Engine.Scene);
        // Returning to the menu destroys the old MusicSource, so a new song can be chosen.
        Assert.False(music);
        Run("type other.wav", "click LoadMusic", "click LoadMain");
        Assert.Equal(4000, Find<AudioSourceLoudnessTester>("Water").audioSource.clip.samples);
    }

    [Fact]
    public void SkyFollowsTheLocalHour()
    {
        Round(3000, 0);
        int hour = DateTime.Now.Hour;
        // Hours 4 to 11 map to manha, 12 to 17 to tarde, and all others to noite.
        string expected = hour >= 4 && hour < 12 ? "manha" : hour >= 12 && hour < 18 ? "tarde" : "noite";
        Assert.Equal(expected, Find<SpriteRenderer>("Background").sprite.name);
    }
}
