/*
 * Builds the online objects of "Main Menu" in three steps, Combu, PlayFab and Coins, after adding
 * the Combu manager. Three helpers make an input field with an optional end-edit action, a button
 * that runs an action, and a text label, each under a given parent. Panels are mostly created
 * hidden and wired straight to methods of one script per service, DordevexNamePanel for Combu and
 * DordevexPlayfab for PlayFab, whose fields the builders fill one by one. Several objects come
 * from the scene rather than being made here: the profile panel and leaderboard from
 * MenuPanelsScene, and, in Coins, the "Initial Setup" object that Combu creates.
 */
using System;
using Combu;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>The parts of "Main Menu" that go online: the Combu account panels (log-in, register, reset password),
    /// news, bug report, profile button and Combu leaderboards; the old data import and cloud save; the PlayFab
    /// account panels (DoozyUI elements), player data and news, save and load, leaderboards; fishing cost and the
    /// old store with its web save.</summary>
    public static class OnlineScene
    {
        static InputField Field(string name, GameObject parent, Action onEdit = null)
        {
            InputField f = Obj(name, parent).Add<InputField>();
            // The edited text is dropped and onEdit is called with nothing; with no onEdit the
            // field gets no listener.
            if (onEdit != null) f.onEndEdit.AddListener(_ => onEdit());
            return f;
        }

        static Button Click(string name, GameObject parent, Action onClick)
        {
            Button b = Obj(name, parent).Add<Button>();
            // Wraps the plain Action in a lambda so it can be added as a UnityAction.
            b.onClick.AddListener(() => onClick());
            return b;
        }

        static Text Label(string name, GameObject parent) => Obj(name, parent).Add<Text>();

        public static void Build()
        {
            Obj("Combu Manager").Add<CombuManager>();
            // Coins has to come after Combu, because the old store takes its DordevexInitialSetup
            // from the "Initial Setup" object that Combu makes.
            Combu();
            PlayFab();
            Coins();
        }

        /// <summary>A DoozyUI element: a panel that UIManager shows and hides by name.</summary>
        static GameObject Element(string name, bool shown = false)
        {
            // Element panels default to hidden; the element name is the object's own name, the
            // same key later passed to UIManager.ShowUiElement.
            GameObject e = Obj(name, null, shown);
            e.Add<DoozyUI.UIElement>(u => u.elementName = name);
            return e;
        }

        static void Combu()
        {
            GameObject account = Obj("Account");
            // The log-in, register and reset-password panels all start inactive under "Account".
            GameObject welcome = Obj("Welcome Panel", account, false), register = Obj("Register Panel", account, false), reset = Obj("Reset Password Panel", account, false);
            Obj("News").Add<DordevexNewsFeed>(n => n.NewsText = Label("News Text", account));

            // The component is added first and filled field by field, because the helpers below
            // need panel's methods as callbacks.
            DordevexNamePanel panel = account.AddComponent<DordevexNamePanel>();
            panel.DoLog = true;
            panel.WelcomePanel = welcome;
            panel.RegisterPanel = register;
            panel.ResetPasswordPanel = reset;
            panel.LoggedInText = Label("Logged In Text", account);
            panel.registerError = Label("Log In Message", welcome);
            // Name, password and e-mail fields call their Update method only when editing ends,
            // not on each keystroke.
            panel.NameField = Field("User Name Field", welcome, panel.UpdateName);
            panel.Password = Field("Password Field", welcome, panel.UpdatePassword);
            panel.LogInButton = Click("Log In Button", welcome, panel.UserLogin);
            // Shows the register panel only; the welcome panel is left as it is.
            Click("Register Instead Button", welcome, () => register.SetActive(true));
            Click("Forgot Password Button", welcome, panel.ResetPassword);
            Click("Skip Log In Button", welcome, panel.dontLogIn);
            Click("Log Out Button", account, panel.UserLogout);

            panel.RegisterScreenMessageText = Label("Register Message", register);
            panel.RegisterNameField = Field("Register Name Field", register, panel.UpdateRegisterName);
            panel.RegisterPasswordField = Field("Register Password Field", register, panel.UpdateRegisterPassword);
            panel.emailAddress = Field("Register Email Field", register, panel.UpdateEmailAddress);
            panel.RegisterButton = Click("Register Button", register, panel.UserRegister);

            // The reset fields get no end-edit callbacks and are only handed to the script.
            panel.UsernameField = Field("Reset User Name Field", reset);
            panel.CodeField = Field("Reset Code Field", reset);
            panel.NewPasswordField = Field("New Password Field", reset);
            panel.ConfirmNewPasswordField = Field("Confirm New Password Field", reset);
            panel.ResetPasswordFeedbackText = Label("Reset Password Message", reset);
            Click("Change Password Button", reset, panel.ChangePassword);

            GameObject bugPanel = Obj("Bug Report Panel", null, false);
            DordevexBugReport bug = bugPanel.Add<DordevexBugReport>(b => b.BugReportPanel = bugPanel);
            bug.TitleField = Field("Bug Title Field", bugPanel, bug.UpdateTitle);
            bug.DescField = Field("Bug Description Field", bugPanel, bug.UpdateDesc);
            bug.submitButton = Click("Submit Bug Button", bugPanel, bug.Submitbug);
            // The submit button starts non-interactable, and nothing in this builder turns it back
            // on.
            bug.submitButton.interactable = false;
            Click("Bug Report Button", null, () => bugPanel.SetActive(true));

            // Each click fetches "Profile Button" from the scene and calls ButtonPressed on its
            // DordevexProfileButton.
            Obj("Profile Button").Add<DordevexProfileButton>(p => p.LoginPanel = welcome).gameObject.Add<Button>().onClick.AddListener(() => Engine.FindInScene("Profile Button").GetComponent<DordevexProfileButton>().ButtonPressed());

            GameObject board = Obj("Leaderboard Panel", null, false);
            // The leaderboard panel starts hidden, and its text label is a child of it.
            DordevexShowLeaderboard show = Obj("Leaderboards").Add<DordevexShowLeaderboard>(l => { l.UsePlayFab = false; l.LeaderboardPanel = board; l.LeaderboardTextObject = Label("Leaderboard Text", board); });
            Obj("Test Leaderboard").Add<DordevexTestLB>(t => t.lbText = Label("Test Leaderboard Text", null));
            Obj("Cloud Test").Add<testMe>();

            GameObject backup = Obj("Backup Window", null, false);
            // Both logging and deleteOldData are on; the backup window starts hidden.
            Obj("Initial Setup").Add<DordevexInitialSetup>(s => { s.DoLog = true; s.BackupWindow = backup; s.deleteOldData = true; });
        }

        static void PlayFab()
        {
            // Every element starts hidden; "Main Menu Buttons" matches the name in
            // DordevexDoozyStart and in MainMenuElements below.
            GameObject menu = Element("Main Menu Buttons"), login = Element("Login"), noAccount = Element("No Account"), combu = Element("Combu Login");
            // The profile panel comes from MenuPanelsScene; the name and medal labels below are
            // added to it.
            GameObject create = Element("Create Account"), changeName = Element("ChangeName"), data = Element("Player Data"), profile = Engine.FindInScene("Profile Panel");

            DordevexPlayfab p = Obj("PlayFab").AddComponent<DordevexPlayfab>();
            p.DoLog = true;
            p.TitleId = "local-title";
            p.MainMenuElements = new[] { "Main Menu Buttons" };
            p.NewsColor1 = new Color(1f, 1f, 1f);
            p.NewsColor2 = new Color(0.6f, 0.8f, 1f);
            p.PopupGameObject = Obj("Popup");
            p.LoginEmailAddressField = Field("Login Email Field", login);
            p.LoginPasswordField = Field("Login Password Field", login);
            // Log-in calls GetPlayFabDetails before LoginToPlayFab; the Combu log-in and
            // create-account buttons keep the same get-then-act order.
            p.LogInButton = Click("Login Button", login, () => { p.GetPlayFabDetails(); p.LoginToPlayFab(); });
            p.EmailRecoverField = Field("Recover Email Field", login);
            p.ConfirmEmailRecoverField = Field("Confirm Recover Email Field", login);
            Click("Send Recovery Button", login, p.SendRecoveryEmail);
            // These options show other elements by the names given to Element above, so renaming
            // an element means renaming it here too.
            Click("Create Account Option", noAccount, () => DoozyUI.UIManager.ShowUiElement("Create Account"));
            Click("Log In Option", noAccount, () => DoozyUI.UIManager.ShowUiElement("Login"));
            Click("Combu Account Option", noAccount, () => DoozyUI.UIManager.ShowUiElement("Combu Login"));
            p.CombuUserNameField = Field("Combu User Name Field", combu);
            p.CombuPasswordField = Field("Combu Password Field", combu);
            Click("Combu Log In Button", combu, () => { p.GetCombuDetails(); p.CombuUserLogin(); });
            p.RegisterUserNameField = Field("Create User Name Field", create);
            p.RegisterEmailAddressField = Field("Create Email Field", create);
            p.RegisterPasswordField = Field("Create Password Field", create);
            p.ReEnteredPasswordField = Field("Re-enter Password Field", create);
            p.RegisterButton = Click("Create Account Button", create, () => { p.GetRegisterDetails(); p.CreatePlayFabUser(); });
            p.NewDisplayNameField = Field("New Display Name Field", changeName);
            p.ConfirmDisplayNameField = Field("Confirm Display Name Field", changeName);
            Click("Set Display Name Button", changeName, p.SetDisplayName);
            // The message, news and player-name labels are spread over the menu, create-account
            // and player-data elements.
            p.registerError = Label("Account Message", menu);
            p.RegisterScreenMessageText = Label("Create Account Message", create);
            p.LoggedInText = Label("Player Name Label", data);
            p.NewsText = Label("Title News Text", menu);
            p.ProfileNameText = Label("Profile Name Text", profile);
            p.GoldMedalText = Label("Gold Medals", profile);
            p.SilverMedalText = Label("Silver Medals", profile);
            p.BronzeMedalText = Label("Bronze Medals", profile);
            p.WeightGoldMedalText = Label("Weight Gold Medals", profile);
            p.WeightSilverMedalText = Label("Weight Silver Medals", profile);
            p.WeightBronzeMedalText = Label("Weight Bronze Medals", profile);
            Click("Account Button", menu, p.TryOpenLogin);
            // The PlayfabLogin object is created inactive.
            Obj("PlayFab Sample", null, false).Add<PlayfabLogin>();

            Obj("Online Data").Add<DordevexLoadOnlineData>(l => l.DoLog = true);
            // The save script shares the popup object made for the PlayFab script.
            Obj("Save Data").Add<DordevexSaveData>(s => { s.DoLog = true; s.PopupGameObject = p.PopupGameObject; });
            Obj("Save Purchases").Add<DordevexSaveIAP>();
            Obj("Load Leaderboards").Add<LoadLeaderboards>();

            // The leaderboard made inactive in MenuPanelsScene already carries its
            // DordevexDisplayLeaderboard; here it gains the scores, reset and reset-date texts.
            GameObject board = Engine.FindInScene("Leaderboard");
            DordevexDisplayLeaderboard display = board.GetComponent<DordevexDisplayLeaderboard>();
            display.ScoresText = Label("Leaderboard Scores", board);
            display.ResetText = Label("Leaderboard Reset", board);
            display.ResetDateText = Label("Leaderboard Reset Date", board);
        }

        static void Coins()
        {
            Obj("Fishing Cost").Add<DordevexFishingCost>(f => f.DoLog = true);
            // The old store gets its two sound names and the DordevexInitialSetup from the
            // "Initial Setup" object made in Combu.
            Obj("Old Store").Add<storeManager>(s => { s.purchaseSound = "Purchase"; s.noPurchaseSound = "No Purchase"; s.InitialSetup = Engine.FindInScene("Initial Setup").GetComponent<DordevexInitialSetup>(); });
            Obj("Purchases").Add<InAppPurchaseManager>();
        }
    }
}
