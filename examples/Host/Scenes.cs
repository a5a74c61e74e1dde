using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes, built in code with the objects and fields that the jobs use, as the game's scene files hold them.
    /// </summary>
    public static class Scenes
    {
        public const string Menu = "Main Menu";
        public const string Venue = "Venue";

        public static void Register()
        {
            Engine.RegisterScene(Menu, MainMenuScene.Build);
            Engine.RegisterScene(Venue, VenueScene.Build);
            Engine.RegisterScene(CharacterScene.Name, CharacterScene.Build);
            Engine.RegisterScene(DownloadScene.Name, DownloadScene.Build);
            Engine.RegisterScene(MenuPanelsScene.Splash, MenuPanelsScene.BuildSplash);
            InputSetup.Build();
            InputCommands.Register();
            MenuCommands.Register();
        }

        /// <summary>A new object, under a parent when one is given.</summary>
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>Sets a private serialized field, as the scene file does.</summary>
        public static void Set(object component, string field, object value)
            => component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(component, value);

        /// <summary>A blank sound of the given length (the game's audio is not here).</summary>
        public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        /// <summary>Adds a component and sets its inspector fields.</summary>
        public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
        {
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            return c;
        }
    }
}
