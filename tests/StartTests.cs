/*
 * Start Game loads the placeBoxes level with the timer at its full 02:05, which is 125 seconds.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartGameOpensTheGameSceneWithTheFullTimer ()
    {
        string output = Play.Run("button Start Game", "wait 0.02", "screen");
        Assert.Contains("load level placeBoxes", output);
        Assert.Contains("box Timer: 02:05", output);
    }
}
