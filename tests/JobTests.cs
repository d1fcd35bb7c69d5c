// Each job through the start's scenes and frame loop, fed frame lines as a user types them; then the rules the jobs rest on.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests
{
    static string[] run(params string[] frames) {
        // Input is static and outlives a run, so the held keys are emptied and the first frame's
        // keys count as newly down.
        Input.Hold(new()); // nothing held from the last run
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", frames) + "\n"));
        // Runs the program's top-level statements, which read frames from standard input until it
        // ends.
        typeof(button).Assembly.EntryPoint.Invoke(null, [new string[0]]);
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    // clicks into Game, then plays the frames; a state a frame: position, forward, camera forward, 1 for floorContact
    static float[][] play(params string[] frames) =>
        run(["mouse=400 300,mouse 0", .. frames]).Where(l => l.StartsWith("Game")).Select(l =>
            Regex.Matches(l, @"-?\d+\.\d+").Select(m => float.Parse(m.Value)).Append(l.EndsWith("True") ? 1 : 0).ToArray()).ToArray();

    static IEnumerable<string> hold(string frame, int count) => Enumerable.Repeat(frame, count);

    static string menu(float shade) => $"Menu {new Color(shade, shade, shade, 1)}";

    [Fact]
    public void MenuButtonColoursAndClickLoadsGame() {
        // Frame three holds mouse 0 from frame two, so it only darkens the button; the fresh press
        // in frame five opens Game.
        var lines = run("mouse=0 0", "mouse=0 0,mouse 0", "mouse=400 300,mouse 0", "mouse=400 300", "mouse 0");
        Assert.Equal(["0", menu(1), menu(1), menu(0.25f), menu(0.5f), "True"], lines[..6]);
        Assert.StartsWith("Game", lines[6]);
    }

    [Fact]
    public void SceneCheckLogsEachBuildIndex() =>
        Assert.Equal(["0", "1"], run("mouse=400 300,mouse 0", "").Where(l => l.Length == 1));

    [Fact]
    public void WalkSpeedsUpToMaxSpeedAndGlidesToAStop() {
        foreach (var (key, x, z) in new[] { ("w", 0, 1), ("a", -1, 0), ("s", 0, -1), ("d", 1, 0) }) {
            var states = play([.. hold(key, 30), .. hold("", 60)]);
            // 30 key frames reach maxSpeed: 10 frames then cover 6 × 0.02 × 10 = 1.2.
            Assert.Equal(1.2 * x, states[30][0] - states[20][0], 0.011);
            Assert.Equal(1.2 * z, states[30][2] - states[20][2], 0.011);
            // Sixty frames after release the player has stopped, having glided over 1 further.
            Assert.Equal(states[^2], states[^1]);
            Assert.True(Math.Abs(states[^1][0] + states[^1][2] - states[30][0] - states[30][2]) > 1);
        }
        var switched = play([.. hold("w", 30), .. hold("a", 2)]);
        // Expects no z movement in the second frame of a after w.
        Assert.Equal(switched[^2][2], switched[^1][2]);
    }

    [Fact]
    public void LookTurnsThePlayerAndTiltsTheCamera() {
        // Reset first, so the last assert shows the game locking the cursor.
        Cursor.lockState = CursorLockMode.None;
        // 45 frames of Mouse X turn forward to (1, 0, 0), so w then walks along x.
        var states = play([.. hold("Mouse X=1", 45), "Mouse Y=1", .. hold("w", 30)]);
        Assert.Equal([1, 0, 0], states[45][3..6]);
        Assert.Equal(0.03f, states[46][7]);
        Assert.Equal(1.2, states[^1][0] - states[^11][0], 0.011);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void JumpLiftsOffTheFloorOnlyFromIt() {
        // State 13's space comes mid-air and must add nothing; state 74's comes after landing and
        // lifts again.
        var states = play(["", "space", .. hold("", 10), "space", .. hold("", 60), "space", .. hold("", 5)]);
        // The player rests at y 1; one jump rises about 1.8 above it.
        Assert.Equal(1.8, states.Take(70).Max(s => s[1]) - 1, 0.05);
        Assert.Equal(0, states[20][^1]);
        Assert.Equal([1, 1], new[] { states[72][1], states[72][^1] });
        Assert.True(states[^1][1] > 1.3);
    }

    [Fact]
    public void DashBurstsAlongTheMoveDirectionOncePerCooldown() {
        var states = play([.. hold("w", 30), "w,left shift", .. hold("w", 20), "w,left shift", .. hold("w", 30)]);
        // Per-frame z steps: walking gives 0.12, the dash peak 0.36.
        var steps = states.Skip(1).Select((s, i) => s[2] - states[i][2]).ToArray();
        Assert.Equal(0.36, steps.Max(), 0.011);
        Assert.Equal(0.12, steps[^1], 0.011);
        // The second shift comes 21 frames after the first, so it does nothing and the run ends as
        // one without it.
        Assert.Equal(play([.. hold("w", 30), "w,left shift", .. hold("w", 51)])[^1], states[^1]);
    }

    [Fact]
    public void RightClickAndCtrlAreLogged() =>
        Assert.Equal(["Right click", "Ctrl"], run("mouse=400 300,mouse 0", "mouse 1", "mouse 1,left ctrl").Where(l => l is "Right click" or "Ctrl"));

    [Fact]
    public void FindSpeedNeverPassesMaxSpeedAndDragBringsItBackToZero() {
        float speed = 0;
        for (int i = 0; i < 300; i++) {
            // Forty frames of input reach 6 exactly at frame 39 without passing it; 260 frames
            // without input decay back to 0.
            Assert.InRange(speed = new Playeractions().findSpeed(0, Mathf.PI / 2, 4, speed, 6, 1, i < 40), 0, 6);
            if (i == 39) Assert.Equal(6, speed);
        }
        Assert.Equal(0, speed, 0.001);
    }

    [Fact]
    public void OneJumpPerLanding() {
        play("");
        var player = GameObject.FindGameObjectWithTag("Player");
        var actions = player.GetComponent<Playeractions>();
        // Two jumps before one physics step give one force: 300 × 0.02 − 9.81 × 0.02 ≈ 5.80.
        actions.jump();
        actions.jump();
        Physics.Simulate(Time.fixedDeltaTime);
        Assert.Equal(5.8, player.GetComponent<Rigidbody>().velocity.y, 0.01);
    }

    [Fact]
    public void ButtonHoversOnlyInsideItsRect() =>
        Assert.Equal([menu(1), menu(0.5f), menu(1), menu(1), menu(1)], run("mouse=320 300", "mouse=321 314", "mouse=480 300", "mouse=400 285", "mouse=400 315").Skip(1));
}
