using UnityEngine;
using static Host.Scenes;

namespace Host
{
    /// <summary>"Main Menu": the menu canvas with its panels and the settings scripts.</summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            GameObject settings = Obj("Settings");
            settings.Add<saveAlarmColours>();
            settings.Add<DordevexResetQuality>();

            GameObject character = Obj("Character");
            GameObject[] heads = new GameObject[3];
            for (int i = 0; i < heads.Length; i++) heads[i] = Obj("Head " + (i + 1), character, false);
            character.Add<characterCustomisation>(c => { c.Face = heads[0]; c.headOptions = heads; });

            MenuLibsScene.Build();
        }
    }
}
