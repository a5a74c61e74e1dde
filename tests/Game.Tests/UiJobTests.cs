/*
 * Checks menu behaviour that needs only the engine and Unity UI: mesh effects on graphics, saved
 * names, the backup button's block, click sounds, and the canvas hiding after idle time. Each test
 * loads the menu scene and drives it with commands or Engine time steps, then reads components or
 * PlayerPrefs.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menu jobs that run on the engine and Unity UI alone.</summary>
    public class UiJobTests : GameTest
    {
        /// <summary>
        /// Compares colours by the sum of absolute channel differences, so four channels each 0.004
        /// off (0.016 in all) still pass under 0.02.
        /// </summary>
        static void Near(Color expected, Color actual) => Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) + Mathf.Abs(expected.a - actual.a) < 0.02f, expected + " != " + actual);

        [Fact]
        public void MeshEffectsColourAndCopyTheGraphicsMesh()
        {
            Load(Scenes.Menu);
            Engine.RunFrames(1);

            // Gradient then shadow: the shadow's six vertices come first, moved by (1, -1).
            var title = Find<Text>("Title").mesh;
            Assert.Equal(12, title.Count);
            // The gradient colours the original quad, whose first vertex is blue and second is
            // white.
            Near(new Color(0.2f, 0.4f, 1f), title[6].color);
            Near(Color.white, title[7].color);
            Assert.Equal(title[6].position + new Vector3(1f, -1f, 0f), title[0].position);

            // The mirror adds a reflected copy below the bottom edge, half as tall.
            var logo = Find<Image>("Logo").mesh;
            // Six vertices become twelve with the mirrored copy, and its lowest point is at y =
            // −100.
            Assert.Equal(12, logo.Count);
            Assert.Equal(-100f, logo.Min(v => v.position.y), 3);

            // The radial gradient goes from its centre colour to white at its radius (80); the corners are 70.7 out.
            var background = Find<Image>("Background").mesh;
            // A corner distance of 70.71 out of the 80 radius puts the colour 0.884 of the way
            // from the centre colour to white.
            Near(Color.Lerp(new Color(0.1f, 0.3f, 0.2f), Color.white, 70.71f / 80f), background[0].color);
        }

        [Fact]
        public void GradientSpansTheGlyphsOfALineOfText()
        {
            Load(Scenes.Menu);
            // Two glyph quads on one line: each top-left, top-right, bottom-right, bottom-right, bottom-left, top-left.
            var glyphs = new[] { 0f, 10f }.SelectMany(x => new[] { new Vector3(x, 8f), new Vector3(x + 8f, 8f), new Vector3(x + 8f, 0f), new Vector3(x + 8f, 0f), new Vector3(x, 0f), new Vector3(x, 8f) })
                .Select(p => new UIVertex { position = p, color = Color.white }).ToList();
            Find<Gamestrap.GradientEffect>("Title").ModifyVerticesWrapper(glyphs);
            // Vertex 0 is the first glyph's top-left and vertex 8 the second glyph's bottom-right,
            // so white and blue at those ends show that the gradient spans the whole line, not
            // each glyph.
            Near(Color.white, glyphs[0].color);
            Near(new Color(0.2f, 0.4f, 1f), glyphs[8].color);
        }

        [Fact]
        public void NameIsSavedAndShownOnTheNextVisit()
        {
            Load(Scenes.Menu);
            // The name is written to PlayerPrefs as soon as it is typed, without a separate save.
            Commands.Run("type \"Name Field\" Alice");
            Assert.Equal("Alice", PlayerPrefs.GetString("Player Name"));

            Load(Scenes.Menu);
            // A second load fills the field and the label from the saved name, and the version
            // label puts "v" before the application version.
            Assert.Equal("Alice", Find<InputField>("Name Field").text);
            Assert.Equal("Alice", Find<Text>("Player Name Text").text);
            Assert.Equal("v" + Application.version, Find<Text>("Version Text").text);
        }

        [Fact]
        public void BackupButtonIsBlockedUntilBothEmailsMatch()
        {
            Load(Scenes.Menu);
            Commands.Run("type \"Email Field\" a@b.c");
            // The block stays on while the confirm field is empty and is removed only once both
            // fields match.
            Assert.True(Engine.FindInScene("Backup Button Block").activeSelf);
            Commands.Run("type \"Confirm Email Field\" a@b.c");
            Assert.False(Engine.FindInScene("Backup Button Block").activeSelf);
        }

        [Fact]
        public void ButtonsAndTogglesClick()
        {
            Load(Scenes.Menu);
            // The shared click sound plays for buttons and toggles and ends within half a second.
            AudioSource click = Find<AudioSource>("_Button Audio");
            Assert.False(click.isPlaying);
            Commands.Run("click \"Backup Button\"");
            Assert.True(click.isPlaying);
            Engine.RunSeconds(0.5f);
            Assert.False(click.isPlaying);
            Commands.Run("click \"Hide GUI Toggle\"");
            Assert.True(click.isPlaying);
            Assert.True(Find<Toggle>("Hide GUI Toggle").isOn);
            // The toggle's state is stored as 1 under "Hide GUI".
            Assert.Equal(1, PlayerPrefs.GetInt("Hide GUI"));
        }

        [Fact]
        public void CanvasHidesAfterAMinuteWithoutTouchesWhenAsked()
        {
            Load(Scenes.Menu);
            // The toggle is switched on and the menu reloaded, so the hiding comes from the saved
            // setting.
            Run("click \"Hide GUI Toggle\"");
            Load(Scenes.Menu);
            Canvas canvas = Find<Canvas>("Canvas");
            // The canvas is still visible at 59 s and hidden by 61 s, so the idle limit falls in
            // between.
            Engine.RunSeconds(59f);
            Assert.True(canvas.enabled);
            Engine.RunSeconds(2f);
            Assert.False(canvas.enabled);

            // A click is a touch on the screen.
            Commands.Run("click \"Backup Button\"");
            Assert.True(canvas.enabled);
        }

        [Fact]
        public void CanvasStaysWhenHidingIsOff()
        {
            Load(Scenes.Menu);
            // Without the setting, the canvas stays visible past the same limit.
            Engine.RunSeconds(62f);
            Assert.True(Find<Canvas>("Canvas").enabled);
        }
    }
}
