/*
 * Loads the menu, sends text commands through Commands.Run, and checks the active scene and what
 * the commands print. Console output is redirected to a StringWriter while the commands run.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void HostLoadsTheMenuAndTakesCommands()
        {
            Load(Scenes.Menu);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);

            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            // Console.Out is restored in finally, so a failing assert does not leave later tests
            // writing into this writer.
            try
            {
                // Run returns true to keep going and false for "quit".
                Assert.True(Commands.Run("scene Venue"));
                Assert.True(Commands.Run("call \"Peg No. 2\" pegDetails.pegNumber"));
                Assert.False(Commands.Run("quit"));
            }
            finally { Console.SetOut(console); }

            Assert.Equal(Scenes.Venue, SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("Character"));
            // The "call" command printed the peg number, 2, to the console.
            Assert.Contains("2", output.ToString());
        }
    }
}
