/*
 * Runs the title scene through GameRun scripts with no scene argument, checking its buttons, the
 * Android back key and the sound object kept across scenes. Results are judged from the logged
 * scene, quit and error lines and the active objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void ButtonsGoToCreditBackToTitleAndOnToTheShop()
    {
        using (GameRun game = new GameRun())
        {
            // Scene lines must appear in exactly this order, beginning with the title. The shop
            // reached at the end shows "0" minerals for a new player.
            game.Play("click BtnCredit\nwait 1\nclick BtnBack\nwait 1\nclick BtnStart\nwait 1\nscreen\n");

            string[] scenes = game.Lines.Where(l => l.StartsWith("scene ")).ToArray();
            Assert.Equal(new[] { "scene SceneTitle", "scene SceneCredit", "scene SceneTitle", "scene SceneShop" }, scenes);
            Assert.Equal("0", game.Label("GUILabelMineral"));
            Assert.DoesNotContain(game.Lines, l => l.StartsWith("error"));
        }
    }

    [Fact]
    public void AndroidBackKeyQuitsOnTitleAndReturnsFromCredit()
    {
        using (GameRun game = new GameRun())
        {
            // On the Android title the back key quits: "quit" must be the first output line that
            // is neither a log nor a scene line.
            game.Play("back\nwait 1\n", new[] { "--platform", "Android" });
            Assert.Equal("quit", game.Lines.First(l => l.Length > 0 && !l.StartsWith("log") && !l.StartsWith("scene")));

            // From the credits, the same key returns to the title instead of quitting.
            game.Play("click BtnCredit\nwait 1\nback\nwait 1\n", new[] { "--platform", "Android" });
            Assert.Equal("scene SceneTitle", game.Lines.Where(l => l.StartsWith("scene ")).Last());
            Assert.DoesNotContain("quit", game.Lines);
        }
    }

    [Fact]
    public void BackKeyDoesNothingOffAndroid()
    {
        using (GameRun game = new GameRun())
        {
            game.Play("back\nwait 1\n");
            Assert.DoesNotContain("quit", game.Lines);
        }
    }

    [Fact]
    public void OneSoundObjectSurvivesSceneChanges()
    {
        using (GameRun game = new GameRun())
        {
            game.Play("click BtnCredit\nwait 1\nclick BtnBack\nwait 1\n");

            // Counts active objects that carry USoundMultipleScene after the trip to the credits
            // and back. Exactly one must remain.
            int nCopies = Host.ActiveObjects().Count(go => go.GetComponent<USoundMultipleScene>() != null);
            Assert.Equal(1, nCopies);
        }
    }
}
