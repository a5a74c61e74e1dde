// Stand-in for DoozyUI: UI elements shown and hidden by name, notifications, and the scene loader.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DoozyUI
{
    /// <summary>A named part of the UI; the manager shows and hides its object.</summary>
    public class UIElement : MonoBehaviour
    {
        public string elementName = "";
    }

    public static class UIManager
    {
        internal static readonly HashSet<string> visible = new HashSet<string>();
        static readonly List<(string title, string message)> notifications = new List<(string, string)>();

        static UIManager()
        {
            Engine.Resetting += () => { visible.Clear(); notifications.Clear(); };
            // A new scene starts with the elements that it shows.
            SceneManager.sceneLoaded += (s, m) => visible.RemoveWhere(n => !Elements(n).Any(e => e.gameObject.activeInHierarchy));
        }

        /// <summary>The names shown now, in no set order: elements whose object is shown, and names shown that have no element.</summary>
        public static IEnumerable<string> VisibleNames => visible.Where(n => !Elements(n).Any()).Union(GetVisibleUIElements().Select(e => e.elementName));
        /// <summary>The notifications shown, oldest first.</summary>
        public static IReadOnlyList<(string title, string message)> Notifications => notifications;

        static IEnumerable<UIElement> Elements(string name)
            => Engine.SceneObjects().SelectMany(g => g.GetComponents<UIElement>()).Where(e => e.elementName == name);

        public static void ShowUiElement(string elementName, string elementCategory = "Uncategorized")
        {
            visible.Add(elementName);
            foreach (UIElement e in Elements(elementName).ToList()) e.gameObject.SetActive(true);
        }

        public static void HideUiElement(string elementName, bool instantAction = false)
        {
            visible.Remove(elementName);
            foreach (UIElement e in Elements(elementName).ToList()) e.gameObject.SetActive(false);
        }

        public static List<UIElement> GetVisibleUIElements()
            => Engine.SceneObjects().SelectMany(g => g.GetComponents<UIElement>()).Where(e => e.gameObject.activeInHierarchy).ToList();

        public static void ShowNotification(GameObject notificationPrefab, float lifetime, bool addToNotificationQueue, string title, string message, string[] buttonNames = null)
            => notifications.Add((title, message));
    }

    public class SceneLoader : MonoBehaviour
    {
        public void LoadSceneAsync(string sceneName) => SceneManager.LoadSceneAsync(sceneName);
    }
}
