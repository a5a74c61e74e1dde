using Rewired;

namespace Host
{
    /// <summary>
    /// The Rewired input manager's set-up, as the game's scenes hold it: player 0 with the keyboard and the on-screen
    /// controls (a custom controller), their elements bound to the scripts' actions in the map categories "Normal",
    /// "Bait Boat" and "Playing Fish". "Normal" is enabled at start; the scripts switch the others on and off.
    /// </summary>
    public static class InputSetup
    {
        // category|action|keyboard key (a second key pushes an axis below zero)|on-screen control
        static readonly string[] maps =
        {
            "Normal|Cast|Space|Cast", "Normal|Reel In|R|ReelIn", "Normal|Drag Up|UpArrow|DragUp", "Normal|Drag Down|DownArrow|DragDown",
            "Normal|Landing Net|N|Net", "Normal|Pause|Escape|Pause", "Normal|BaitBoat|B|BaitBoat", "Normal|Camera|C|Camera",
            "Normal|WalkX|D A|LeftX", "Normal|WalkY|W S|LeftY", "Normal|LookX|L J|RightX", "Normal|LookY|I K|RightY",
            "Normal|Rod1|Alpha1|Rod1", "Normal|Rod2|Alpha2|Rod2", "Normal|Rod3|Alpha3|Rod3", "Normal|Spod|Alpha4|Spod", "Normal|Marker|M|Marker",
            "Normal|Strike|T|Strike", "Normal|SetUp|U|SetUp", "Normal|ReleaseFish|F|ReleaseFish",
            "Bait Boat|DropBait|Space|DropBait", "Bait Boat|Rod1Baitboat|Alpha1|Rod1", "Bait Boat|Rod2Baitboat|Alpha2|Rod2",
            "Bait Boat|Rod3Baitboat|Alpha3|Rod3", "Bait Boat|MarkerBaitboat|M|Marker", "Bait Boat|BaitBoat|B|BaitBoat", "Bait Boat|Pause|Escape|Pause",
            "Bait Boat|BoatX|D A|LeftX", "Bait Boat|BoatY|W S|LeftY",
            "Playing Fish|Reel In|R|ReelIn", "Playing Fish|Drag Up|UpArrow|DragUp", "Playing Fish|Drag Down|DownArrow|DragDown",
            "Playing Fish|Landing Net|N|Net", "Playing Fish|Pause|Escape|Pause",
        };

        public static void Build()
        {
            Player player = ReInput.players.AddPlayer("Player0");
            CustomController touch = ReInput.controllers.Add(new CustomController("Touch Controls", new[] { "LeftX", "LeftY", "RightX", "RightY" },
                new[] { "ReleaseFish", "DropBait", "Strike", "ReelIn", "Net", "Cast", "SetUp", "Pause", "Rod1", "Rod2", "Rod3", "Spod", "Marker", "BaitBoat", "Camera", "DragUp", "DragDown" }));
            foreach (string line in maps)
            {
                string[] m = line.Split('|'), keys = m[2].Split(' ');
                player.Map(m[0], ReInput.controllers.Keyboard, keys[0], m[1]);
                if (keys.Length > 1) player.Map(m[0], ReInput.controllers.Keyboard, keys[1], m[1], -1f);
                player.Map(m[0], touch, m[3], m[1]);
            }
            player.controllers.maps.SetMapsEnabled(false, "Bait Boat");
            player.controllers.maps.SetMapsEnabled(false, "Playing Fish");
        }
    }
}
