/*
 * Plays the game through text commands and checks both what is printed and the objects left in the
 * scene. Play.Run starts afresh from the main menu, while Play.Then carries on in the same static
 * world, so each later step of a test depends on the state the earlier ones left. Play.Place moves
 * a named box, usually before "key Return" starts the end-of-game scoring. Assertions read printed
 * screens, sounds and level loads, or transforms and rigidbodies found by name.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void ClickPicksUpTheBoxUnderTheCrosshairAndTheNextClickDropsIt ()
    {
        // A click made while looking 90 degrees to the side must not move the knives box, which is
        // still at (0, 1, 3) after looking back; every object tagged Box is on the Box layer.
        Play.Run("button Start Game", "look 90 0", "click", "look -90 0", "wait 1");
        GameObject knives = GameObject.Find("KnivesBox");
        Assert.Equal(new Vector3(0, 1, 3), knives.transform.position);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Box"), box => box.layer != LayerMask.NameToLayer("Box"));

        // The next click, made facing ahead, picks the box up. It then follows the 20 degree look,
        // 2.5 units along the camera's forward, and sits on the validator layer while held.
        Play.Then("click", "look 0 20", "wait 1");
        Transform camera = Camera.main.transform;
        Assert.Equal(camera.position + camera.forward * 2.5f, knives.transform.position);
        Assert.Equal(LayerMask.NameToLayer("BoxPositionValidator1"), knives.layer);

        // Dropping leaves the box where it was held. Euler(-20, 0, 0) tilts forward up by 20
        // degrees, so the box stays about (0, 0.86, 2.35) from the camera even after the view is
        // lowered, and it is back on the Box layer.
        Play.Then("click", "look 0 -20", "wait 1");
        Assert.Equal(camera.position + Quaternion.Euler(-20, 0, 0) * Vector3.forward * 2.5f, knives.transform.position);
        Assert.Equal(LayerMask.NameToLayer("Box"), knives.layer);
    }

    [Fact]
    public void ShakingAHeldBoxBobsItPlaysItsSoundOnceAndPulsesTheUraniumGlow ()
    {
        // The first 0.3 s of shaking prints no sound but lifts the held box above y 1.1. Another
        // 0.3 s of shaking prints the shake sound exactly once.
        Assert.DoesNotContain("sound", Play.Run("button Start Game", "click", "wait 0.5", "rightmouse 0.3"));
        Assert.True(GameObject.Find("KnivesBox").transform.position.y > 1.1f);
        Assert.Single(Regex.Matches(Play.Then("rightmouse 0.3"), "sound KnivesBoxShake at"));

        // Four screens are taken: one 0.2 s after a 0.1 s shake, then one every 0.6 s.
        string glow = Play.Run("button Start Game", "look 69.4 0", "click", "wait 0.5", "rightmouse 0.1", "wait 0.2",
            "screen", "wait 0.6", "screen", "wait 0.6", "screen", "wait 0.6", "screen");
        // The greedy ".*, " leaves the group only the text after the last comma, which is the
        // outline colour's last component.
        float[] outlines = Regex.Matches(glow, @"mesh UraniumBoxMesh _Outline \(.*, (.*)\)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
        // Three matches come from four screens, and the value rises, then falls while staying
        // above zero.
        Assert.Equal(3, outlines.Length);
        Assert.True(outlines[0] < outlines[1] && outlines[1] > outlines[2] && outlines[2] > 0);
    }

    [Fact]
    public void EscapePausesTheGameAndEscapeAgainResumesIt ()
    {
        Play.Run("button Start Game", "wait 1");
        // The velocity is set by hand, and the stub world has no gravity or force, so only the
        // game can change it.
        Rigidbody body = GameObject.Find("CatBox").rigidbody;
        body.velocity = new Vector3(1, 0, 0);
        // While paused, looking, moving and two seconds of waiting change nothing. The camera
        // stays at (0, 1, 0) facing forward, and the timer stays at 02:04, which is 125 s less the
        // one second before the pause. The cat box is frozen, with zero velocity and gravity off.
        string paused = Play.Then("key Escape", "look 90 10", "move 0 3", "wait 2", "screen");
        Assert.Contains("animation BlurrLens", paused);
        Assert.Contains("guitexture Instructions", paused);
        Assert.DoesNotContain("texture Crosshair", paused);
        Assert.Contains("cursor free", paused);
        Assert.Contains("Timer: 02:04", paused);
        Assert.Equal(new Vector3(0, 1, 0), Camera.main.transform.position);
        Assert.Equal(Vector3.forward, Camera.main.transform.forward);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.False(body.useGravity);

        // After resuming, one more second gives 02:03. A 90 degree turn and then 3 units of
        // forward move carry the camera from (0, 1, 0) to (3, 1, 0). The velocity and gravity from
        // before the pause come back.
        string resumed = Play.Then("key Escape", "wait 1", "look 90 0", "move 0 3", "screen");
        Assert.Contains("animation UnBlurrLens", resumed);
        Assert.DoesNotContain("guitexture Instructions", resumed);
        Assert.Contains("texture Crosshair", resumed);
        Assert.Contains("cursor locked", resumed);
        Assert.Contains("Timer: 02:03", resumed);
        Assert.Equal(new Vector3(3, 1, 0), Camera.main.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), body.velocity);
        Assert.True(body.useGravity);

        // Escape again opens the pause menu, whose buttons reload the game level or go back to the
        // menu level.
        Assert.Contains("load level placeBoxes", Play.Then("key Escape", "button Restart game"));
        Assert.Contains("load level MainMenu", Play.Then("key Escape", "button Quit"));
    }

    [Fact]
    public void TimerCountsDownTurnsRedUnderTenSecondsAndEndsTheGameAtZero ()
    {
        // The timer shows whole seconds rounded up: 125 s less 4.9 leaves 120.1, shown as 02:01.
        // The press-escape hint is gone by 5.1 s.
        string start = Play.Run("button Start Game", "wait 4.9", "screen");
        Assert.Contains("texture PressEscape", start);
        Assert.Contains("box Timer: 02:01 (472.00, 10.00, 100.00, 25.00) size 20 RGBA(1.00, 1.00, 1.00, 1.00)", start);
        Assert.DoesNotContain("PressEscape", Play.Then("wait 0.2", "screen"));
        // After 116.1 s in all, 8.9 s are left, shown as 00:09 in red at size 35 and 30 pixels
        // further left (442 instead of 472). Twelve seconds more pass zero and end the game with
        // grade Z.
        Assert.Contains("box Timer: 00:09 (442.00, 10.00, 100.00, 25.00) size 35 RGBA(1.00, 0.00, 0.00, 1.00)", Play.Then("wait 111", "screen"));
        Assert.Contains("YOU GOT: Z", Play.Then("wait 12", "screen"));
    }

    [Fact]
    public void EndOfGameScoresTheTrunkThenPlaysItsReactions ()
    {
        // The knives box into the trunk, then the magnet box laid on top of it from above.
        Play.Run("button Start Game", "click", "look 180 0", "wait 1", "click", "look -126.9 0", "click", "look 0 60", "wait 1",
            "look 126.9 0", "wait 1", "look 0 -36.4", "wait 1", "click");
        // About 3.2 s after Return, the camera is at (3, 2, -3) facing -x and the reaction shows:
        // a -20 label, both logos in one row 48 pixels apart, red tags and hidden box meshes, but
        // no score yet.
        string reacting = Play.Then("wait 0.1", "key Return", "wait 3.1", "screen");
        Assert.Equal(new Vector3(3, 2, -3), Camera.main.transform.position);
        Assert.Equal(-Vector3.right, Camera.main.transform.forward);
        Assert.Contains("label -20", reacting);
        Assert.Contains("texture KnivesBoxLogo (10.00, 10.00, 32.00, 32.00)", reacting);
        Assert.Contains("texture MagnetBoxLogo (58.00, 10.00, 32.00, 32.00)", reacting);
        Assert.Matches("KnivesBox/BoxTag .* RGBA\\(1.00, 0.00, 0.00", reacting);
        Assert.Matches("MagnetBox/BoxTag .* RGBA\\(1.00, 0.00, 0.00", reacting);
        Assert.DoesNotContain("KnivesBox/Mesh_Box", reacting);
        Assert.DoesNotContain("MagnetBox/Mesh_Box", reacting);
        Assert.DoesNotContain("Score", reacting);

        // Half a second later the score appears. Two boxes in the trunk give 30 %, as the TV and
        // dishes test below shows, so the -20 leaves 10 %, grade F.
        string scored = Play.Then("wait 0.5", "screen", "wait 2");
        Assert.Contains("Score: 10 %", scored);
        Assert.Contains("YOU GOT: F", scored);
        Assert.Contains("button Restart game", scored);
        Assert.Contains("destroy PointText(Clone)", scored);
        // The knives box is pulled to the magnet box, which is made heavy.
        Assert.True((GameObject.Find("MagnetBox").transform.position - GameObject.Find("KnivesBox").transform.position).magnitude < 0.01f);
        Assert.Equal(100000, GameObject.Find("MagnetBox").rigidbody.mass);
    }

    [Theory]
    [InlineData("BabyBox", "BbqBox", 1, "instantiate Fire(Clone) at (-0.50, 1.00, -2.50)")]
    [InlineData("TVBox", "MagnetBox", 1, "instantiate Explosion(Clone) at (-0.50, 1.00, -2.50)")]
    [InlineData("CatBox", "UraniumBox", 1, "mesh CatBoxMesh _Outline (0.00, 1.00, 0.00, 0.0")]
    [InlineData("DishesBox", "LamaBox", 0, "DishesBox/BoxTag at (-0.50, 1.00, -2.50) scale (1.00, 0.09, 1.00)")]
    public void TouchingBoxesInTheTrunkReactOnce (string box, string other, float besideIt, string seen)
    {
        Play.Run("button Start Game");
        Play.Place(box, -0.5f, 1, -2.5f);
        // With besideIt at 0 the second box sits on top of the first at (-0.5, 2, -2.5); with 1 it
        // sits beside it at (0.5, 1, -2.5).
        Play.Place(other, -0.5f + besideIt, 2 - besideIt, -2.5f);
        // The reaction's line must appear exactly once across two screens taken a second apart, so
        // it does not repeat while the boxes keep touching.
        Assert.Single(Regex.Matches(Play.Then("wait 0.1", "key Return", "wait 3.2", "screen", "wait 1", "screen"), Regex.Escape(seen)));
    }

    [Theory]
    [InlineData(7, "Score: 80 %", "YOU GOT: A")]
    [InlineData(5, "Score: 60 %", "YOU GOT: B")]
    [InlineData(3, "Score: 40 %", "YOU GOT: C")]
    [InlineData(1, "Score: 20 %", "YOU GOT: D")]
    [InlineData(0, "Score: 0 %", "YOU GOT: Z")]
    public void ScoreLosesTenForEachBoxLeftOutsideTheTrunk (int inTrunk, string score, string grade)
    {
        Play.Run("button Start Game");
        string[] boxes = { "BabyBox", "BbqBox", "CatBox", "DishesBox", "KnivesBox", "LamaBox", "MagnetBox" };
        // Box i goes to x -1 or 1 by its parity, to y 0 below i 4 and y 2 from 4, and to z -2 or
        // -4 by the parity of i/2, all with integer division: i 5 gives (1, 2, -2) and i 6 gives
        // (-1, 2, -4).
        for (int i = 0; i < inTrunk; i++)
        {
            // Corners of the trunk, apart from each other.
            Play.Place(boxes[i], i % 2 * 2 - 1, i / 4 * 2, -2 - i / 2 % 2 * 2);
        }
        string output = Play.Then("wait 0.1", "key Return", "wait 3.1", "screen");
        // From 7 down to 1 box placed, each box fewer costs 10 points; with none placed the score
        // is 0 %, with the same Z as when the timer runs out.
        Assert.Contains(score, output);
        Assert.Contains(grade, output);
    }

    [Fact]
    public void ReactionsPlayInPriorityOrderSoTheSquashComesLast ()
    {
        // The dishes box, found first, is squashed by the TV box on top, which touches the magnet box.
        Play.Run("button Start Game");
        Play.Place("DishesBox", 0, 1, -2.5f);
        Play.Place("TVBox", 0, 2, -2.5f);
        Play.Place("MagnetBox", 1, 2, -2.5f);
        string output = Play.Then("wait 0.1", "key Return", "wait 4", "screen");
        // The TV logo takes the first row at y 10 and the dishes logo comes 32 pixels lower at y
        // 42, so the squash is listed after the TV box's reaction.
        Assert.Contains("texture TVBoxLogo (10.00, 10.00", output);
        Assert.Contains("texture DishesBoxLogo (10.00, 42.00", output);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 0)]
    public void ABoxBesideOrBelowDoesNotSquash (float x, float y)
    {
        Play.Run("button Start Game");
        Play.Place("DishesBox", 0, 1, -2.5f);
        // (1, 1) puts the TV box beside the dishes box and (0, 0) right below it. Neither flattens
        // it, and the two boxes inside score 30 %.
        Play.Place("TVBox", x, y, -2.5f);
        Assert.Contains("Score: 30 %", Play.Then("wait 0.1", "key Return", "wait 4", "screen"));
        Assert.Equal(1, GameObject.Find("DishesBox").transform.localScale.y);
    }

    [Fact]
    public void ABoxThatTouchedThroughAChildColliderAndLeftDoesNotSquash ()
    {
        // The TV box stands above the trunk and reaches down onto the dishes box with a child collider.
        Play.Run("button Start Game");
        Play.Place("DishesBox", 0, 1, -2.5f);
        Play.Place("TVBox", 0, 5, -2.5f);
        GameObject leg = new GameObject("Leg");
        leg.transform.parent = GameObject.Find("TVBox").transform;
        // The leg collider's centre is 3 units below its object, so it reaches down to the dishes
        // box while the TV box itself stays above it.
        leg.AddComponent<BoxCollider>().center = new Vector3(0, -3, 0);
        Play.Then("wait 0.1");
        // After touching for 0.1 s, the TV box is moved out to z 5. Only the dishes box then
        // counts (20 %), and the earlier touch must not squash it.
        Play.Place("TVBox", 0, 5, 5);
        Assert.Contains("Score: 20 %", Play.Then("wait 0.1", "key Return", "wait 4", "screen"));
        Assert.Equal(1, GameObject.Find("DishesBox").transform.localScale.y);
    }
}
