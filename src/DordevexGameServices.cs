using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI references, names, colours and log-in/log-out wording for a game-services button,
/// along with private availability, authentication and opt-out flags.
/// </summary>
public class DordevexGameServices : MonoBehaviour
{
    public Text ButtonText;
    public Button GsButton;
    public DordevexNamePanel NamePanelScript;
    public string GameCenterName = "Game Center";
    public string PlayGamesName = "Play Games";
    public ColorBlock GameCenterColorBlock;
    public ColorBlock PlayGamesColorBlock;
    public string LoginText = "Log in to";
    public string LogoutText = "Log out of";
    bool _isAvailable;
    bool _isAuthenticated;
    bool DontUseGameServices;
    
}
