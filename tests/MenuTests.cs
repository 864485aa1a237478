/*
 * Drives the main menu through its buttons and through hovering and clicking its 3D boxes, then
 * checks the printed screens, level loads and quit.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    [Fact]
    public void CreditsButtonShowsTheCreditsUntilBackAndExitGameQuits ()
    {
        string credits = Play.Run("button Credits", "wait 0.02", "screen");
        Assert.Contains("texture CreditsTexture", credits);
        Assert.Contains("button Back", credits);
        Assert.DoesNotContain("button Start Game", credits);

        // Each Run starts again from the menu, so this check replays the Credits click before
        // pressing Back.
        string back = Play.Run("button Credits", "wait 0.02", "button Back", "wait 0.02", "screen");
        Assert.Contains("button Start Game", back);
        Assert.DoesNotContain("CreditsTexture", back);

        Assert.Contains("quit", Play.Run("button Exit Game"));
    }

    [Fact]
    public void MenuBoxHighlightEasesUpUnderTheMouseAndBackAfter ()
    {
        string output = Play.Run("hover MoveBox", "wait 1", "screen", "hover CreditBox", "wait 1", "screen",
            "hover CloseBox", "wait 1", "screen");
        // Splitting on "cursor " leaves the text printed before the first screen in element 0, so
        // elements 1 to 3 are the three screens. After a second, the hovered box's value reads
        // 1.00 and the boxes left behind read 0.00.
        string[] screens = output.Split("cursor ");
        Assert.Contains("_A_Move 1.00", screens[1]);
        Assert.Contains("_A_Credits 1.00", screens[2]);
        Assert.Contains("_A_Move 0.00", screens[3]);
        Assert.Contains("_A_Credits 0.00", screens[3]);
        Assert.Contains("_A_Exit 1.00", screens[3]);
    }

    [Fact]
    public void ClickedMenuBoxesLoadTheGameShowTheCreditsAndQuit ()
    {
        // Clicking a hovered box acts like a menu button: MoveBox loads Scene_FCLighting.
        Assert.Contains("load level Scene_FCLighting", Play.Run("hover MoveBox", "click"));
        // The click that shows the credits doesn't hide them; the next key does.
        Assert.Single(Regex.Matches(Play.Run("hover CreditBox", "click", "screen", "key Space", "screen"), "guitexture Credits"));
        Assert.Contains("quit", Play.Run("hover CloseBox", "click"));
    }
}
