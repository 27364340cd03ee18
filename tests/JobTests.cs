// The jobs, played through the example's scene and input lines as the program runs them.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests {
    /// <summary>
    /// Each Play runs a fresh scene, since Build starts with Engine.Clear, and it captures both the
    /// status lines and every printed event.
    /// </summary>
    static string Play(params string[] lines) {
        StringWriter output = new();
        Console.SetOut(output);
        Program.Run(new StringReader(string.Join("\n", lines) + "\n"));
        return output.ToString();
    }

    static string Last(string output) => output.TrimEnd().Split('\n').Last();

    static string[] Found(string output, string pattern) => Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();

    static int Count(string output, string text) => Found(output, "(" + Regex.Escape(text) + ")").Length;

    [Fact]
    public void ViewfinderMovesAtMoveSpeedWhateverTheFrameRateWithinDistanceOfCentre() {
        // Cursor state is static and outlives other tests, so it is reset here before checking
        // that the scene hides it.
        Cursor.visible = true;
        // 20 frames of 0.01 s and 5 frames of 0.04 s both add up to 0.2 s, so at moveSpeed 4 the
        // viewfinder goes 0.8 either way; one 10 s frame would give 40, but the viewfinder stops
        // at 2.
        Assert.StartsWith("viewfinder (0.80, 0.00, 0.00)", Last(Play(Enumerable.Repeat("move 1 0 wait 0.01", 20).ToArray())));
        Assert.StartsWith("viewfinder (0.80, 0.00, 0.00)", Last(Play(Enumerable.Repeat("move 1 0 wait 0.04", 5).ToArray())));
        Assert.StartsWith("viewfinder (2.00, 0.00, 0.00)", Last(Play("move 1 0 wait 10")));
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void MenuPointerFollowsMouseAroundScreenCentre() {
        Assert.Contains("pointer (0.00, 2.00, 0.00)", Play("move 0 1 wait 10"));
    }

    [Fact]
    public void PhotoFiresPointsOfInterestOnLayerUnderViewfinderAndShowsPreview() {
        // At the start, the viewfinder (side 2) is 3 units from the Bird (side 1), beyond the 1.5
        // overlap reach. After moving to x = 2 the gap is 1, so the second click hits the Bird,
        // while the Rock at the same place is off layer 6.
        string output = Play("click 0", "wait 2", "move 1 0 wait 1", "click 0", "");
        Assert.Equal(1, Count(output, "photographed Bird"));
        Assert.Equal(0, Count(output, "photographed Rock"));
        Assert.Equal(2, Count(output, "trigger: Foceni"));
        Assert.Equal(2, Count(output, "sound: camera click"));
        Assert.Contains("preview on", Last(output));
        TakePhoto photo = GameObject.all.First(g => g.name == "Viewfinder").GetComponent<TakePhoto>();
        Assert.Equal(photo.sourceTexture.pixels, photo.spriteRenderer.sprite.texture.pixels);
    }

    [Fact]
    public void NoPhotoWithinTwoSecondsOfTheLast() {
        // Counting from the first click, the frame times add up to 0.02, 1.94 and 2.06 s at the
        // later clicks, so only the last of them is taken; the 2 s wait then hides the preview.
        string output = Play("click 0", "click 0", "wait 1.9", "click 0", "wait 0.1", "click 0", "wait 2");
        Assert.Equal(2, Count(output, "sound: camera click"));
        Assert.Contains("preview off", Last(output));
    }

    [Fact]
    public void ButtonPressedOncePerOverlapAndByDirectClick() {
        Assert.Equal(1, Count(Play("move -1 0 wait 1", "click 0 wait 3", "click 0"), "pressed To B"));
        // Screen x 636 maps to (636 × 2 / 1920 − 1) × 5 × 1920 / 1080 = −3 in world units, and y
        // 540 maps to 0, the centre of To B.
        Assert.Equal(1, Count(Play("point 636 540 click 0"), "pressed To B"));
    }

    [Fact]
    public void HoverOnlyForActivators() {
        // The first line is empty, so the first output is a status line rather than a hover
        // message; Area A also overlaps To B but is not an activator.
        string output = Play("", "move -1 0 wait 1", "", "move 1 0 wait 1", "");
        Assert.Equal(new[] { "start", "end" }, Found(output, "hover (\\w+)"));
        Assert.StartsWith("viewfinder", output);
    }

    [Fact]
    public void TravelTakesCameraAndViewfinderToTheGoalArea() {
        string last = Last(Play("move -1 0 wait 1", "click 0", "", ""));
        Assert.StartsWith("viewfinder (100.00, 0.00, 0.00) camera (100.00, 0.00, -10.00)", last);
        Assert.Contains("area Area B", last);
    }

    [Fact]
    public void PhotographedBirdIsTeleportedToPerch() {
        Assert.Contains("photographed Bird, now at (-6.00, 4.00, 0.00)", Play("move 1 0 wait 1", "click 0"));
    }

    [Fact]
    public void DialogueAdvancesOnSpaceAndKeepsLastLine() {
        // The first frame shows the first line; each Space frame advances one line, and the fourth
        // frame stays on the last.
        Assert.Equal(new[] { "Find the bird.", "Click to take its photo.", "Good luck!", "Good luck!" }, Found(Play("", "key Space", "key Space", "key Space"), "\"(.*)\""));
    }

    [Fact]
    public void SettingsOverlayScrollsOpacityWithinBoundsAndClicks() {
        string output = Play("scroll 10", "scroll 1000", "scroll -1000", "click 1", "click 2");
        // Scroll 10 moves opacity from 0.5 to 0.60, and ±1000 is held at 1 and 0; Take(3) leaves
        // out the two click frames.
        Assert.Equal(new[] { "0.60", "1.00", "0.00" }, Found(output, "opacity (\\S+)").Take(3));
        Assert.Equal(3, Count(output, "sound: scroll"));
        Assert.Equal(1, Count(output, "to menu"));
        Assert.Equal(1, Count(output, "settings tutorial"));
    }

    [Fact]
    public void TutorialOnLeftOrMiddleClick() {
        // The newline limits the count to lines that start with "tutorial", so the middle click's
        // "settings tutorial" is not counted.
        Assert.Equal(2, Count(Play("click 0", "click 1", "click 2"), "\ntutorial"));
    }

    [Fact]
    public void AnimationEventsInvokeTheirEvents() {
        string output = Play("anim ExternalEvent", "anim ExternalEventAudio", "anim SceneChange", "anim MainChange", "anim ExitGame", "anim NoPhoto", "anim NoTutor");
        Assert.Equal(new[] { "externalEvent", "externalEventAudio", "sceneChange", "mainChange", "exitGame", "nophoto", "notutor" }, Found(output, "animation event (\\w+)"));
    }

    [Fact]
    public void AreaMusicPlaysOnlyWhileInView() {
        Assert.Equal(new[] { "off", "off", "on", "on", "off" }, Found(Play("", "move -1 0 wait 1", "click 0", "move -1 0 wait 1", "click 0"), "music (\\w+)"));
    }

    [Fact]
    public void QuitButtonEndsTheGame() {
        string output = Play("move 0 -1 wait 1", "click 0", "key Space");
        // Reading stops once the game has quit, so the Space line is never played.
        Assert.Contains("Youdidiit", output);
        Assert.DoesNotContain("Mezerník", output);
    }

    [Fact]
    public void SpaceHeldLogsEachFrame() {
        // The empty middle line holds no key, and keys are cleared after each frame, so the two
        // Space frames log twice.
        Assert.Equal(2, Count(Play("key Space", "", "key Space"), "Mezerník"));
    }
}
