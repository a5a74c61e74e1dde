/*
 * Drives the sign-in screens for an online account service: login, registration, logout, and
 * password reset by an emailed code. Start uses saved PlayerPrefs to decide whether to show the
 * welcome panel, log in automatically with stored credentials, or just refresh the news. A
 * successful login stores the name and password and hides the welcome panel. It then either
 * imports local data through DordevexInitialSetup or pulls account data through
 * DordevexLoadOnlineData, and finally loads the news feed. Logout wipes the saved account and
 * purchase keys and reinitialises the local records and the store database.
 */
using Combu;
using PoqXert.MessageBox;
using UnityEngine;
using UnityEngine.UI;

    public class DordevexNamePanel  : MonoBehaviour
    {

        public bool DoLog;

        public InputField NameField;
        public InputField Password;

        public InputField RegisterNameField;
        public InputField RegisterPasswordField;
        public InputField emailAddress;

        public Button RegisterButton;
        public Button LogInButton;

        public Text registerError;
        public Text RegisterScreenMessageText;

        public GameObject WelcomePanel;
        public GameObject RegisterPanel;

        public Text LoggedInText;

        /// <summary>
        /// These three are found in the scene in Start and must exist there, because the login and
        /// news paths call them without null checks.
        /// </summary>
        private DordevexInitialSetup InitialSetup;
        private DordevexLoadOnlineData LoadOnlineData;
        private DordevexNewsFeed NewsFeed;

        public string PlayerNameKey = "Player Name";
        public string DefaultPlayerName = "Unknown Player";

        public string PlayerPasswordKey = "Player Password";

        [Space(10), Header("Reset Password Stuff")]
        public GameObject ResetPasswordPanel;
        public InputField UsernameField;
        public InputField CodeField;
        public InputField NewPasswordField;
        public InputField ConfirmNewPasswordField;
        public Text ResetPasswordFeedbackText;

        void Start()
        {
            Debug.Log("Combu Client Version: 2.1.9");
            LoggedInText.text = "Not currently Logged In";

            InitialSetup = FindObjectOfType<DordevexInitialSetup>();
            LoadOnlineData = FindObjectOfType<DordevexLoadOnlineData>();
            NewsFeed = FindObjectOfType<DordevexNewsFeed>();

            // There are three cases. With no saved password and no "Dont Log In" flag, the welcome
            // panel is shown. With a saved name and password, the user is logged in automatically
            // unless already authenticated. Anything else, such as the flag set with no password,
            // shows nothing.
            if (!PlayerPrefs.HasKey(PlayerPasswordKey) && !PlayerPrefs.HasKey("Dont Log In")) {
                WelcomePanel.SetActive(true);
                CheckInteractable();
            }
            else if (PlayerPrefs.HasKey(PlayerNameKey) && PlayerPrefs.HasKey(PlayerPasswordKey)) {
                if (!Combu.CombuManager.localUser.authenticated) {

                    NameField.text = PlayerPrefs.GetString(PlayerNameKey);
                    Password.text = PlayerPrefs.GetString(PlayerPasswordKey);
                    UserLogin();
                }
                else {
                    if (DoLog) {
                        Debug.Log("User already authenticated, skipping log in...");
                    }
                    NewsFeed.NewsLoad();
                    LoggedInText.text = string.Format("Logged in as: {0}", PlayerPrefs.GetString(PlayerNameKey));
                }
            }
        }

        /// <summary>
        /// Called from Start and from the field edit handlers, so the button state is refreshed
        /// whenever the name or password text changes.
        /// </summary>
        void CheckInteractable()
        {
            if (string.IsNullOrEmpty(NameField.text) || string.IsNullOrEmpty(Password.text))
            {
                LogInButton.interactable = false;
            }
            else
            {
                LogInButton.interactable = true;
            }
        }

        void CheckInteractableRegister()
        {
            if (string.IsNullOrEmpty(RegisterNameField.text) || string.IsNullOrEmpty(RegisterPasswordField.text) || string.IsNullOrEmpty(emailAddress.text))
            {
                RegisterButton.interactable = false;
            }
            else
            {
                RegisterButton.interactable = true;
            }
        }

        public void UpdateName()
        {
            // The name is saved on every edit, before any login has succeeded.
            PlayerPrefs.SetString(PlayerNameKey, NameField.text);
            CheckInteractable();
        }

        public void UpdatePassword()
        {
            CheckInteractable();
        }

        public void UpdateEmailAddress()
        {
            CheckInteractableRegister();
        }

        public void UpdateRegisterName()
        {
            CheckInteractableRegister();
        }

        public void UpdateRegisterPassword()
        {
            CheckInteractableRegister();
        }

        public void UserLogin()
        {
            if (string.IsNullOrEmpty(NameField.text) || string.IsNullOrEmpty(Password.text))
            {
                registerError.text = "Enter your credentials";
                return;
            }

            registerError.text = "Loading...";

            // If the client is not ready yet, the method reschedules itself every second until it
            // is, and "Loading..." stays shown in the meantime.
            if (!CombuManager.isInitialized) {
                vp_Timer.In(1f, UserLogin);
                return;
            }
            // The result arrives later in OnUserLogin.
            CombuManager.platform.Authenticate<CFSUser>(NameField.text, Password.text, OnUserLogin);
        }

        public void UserLogout()
        {
            // "Player Name" is reset to DefaultPlayerName rather than deleted, so the key still
            // exists after logout.
            CombuManager.platform.Logout(null);
            LoggedInText.text = "Not currently Logged In";
            if (PlayerPrefs.HasKey("Player Password")) {
                PlayerPrefs.DeleteKey("Player Password");
            }
            PlayerPrefs.SetString(PlayerNameKey, DefaultPlayerName);
            if (DoLog) {
                Debug.Log("Logged user out");
            }

            if (PlayerPrefs.HasKey("data")) {
                PlayerPrefs.DeleteKey("data");
            }
            if (PlayerPrefs.HasKey("Species Records")) {
                PlayerPrefs.DeleteKey("Species Records");
            }
            // The save counters are reset to 0 only when they already exist; keys that are absent
            // stay absent.
            if (PlayerPrefs.HasKey("saveNumber")) {
                PlayerPrefs.SetInt("saveNumber", 0);
            }
            if (PlayerPrefs.HasKey("recordSaveNumber")) {
                PlayerPrefs.SetInt("recordSaveNumber", 0);
            }

            // The records are reloaded and the store database reinitialised after the keys are
            // cleared, so both start from the emptied state. A DordevexFishRecords object must be
            // in the scene.
            DordevexFishRecords FishRec = FindObjectOfType<DordevexFishRecords>();
            FishRec.GetRecords();

            SIS.DBManager.GetInstance().Init();

            if (DoLog) {
                Debug.Log("Save data cleared");
            }
        }

        protected void OnUserLogin(bool success, string error)
        {
            registerError.text = string.Empty;
            if (success) {
                PlayerPrefs.SetString(PlayerNameKey, NameField.text);
                PlayerPrefs.SetString(PlayerPasswordKey, Password.text);

                LoggedInText.text = string.Format("Logged in as: {0}", NameField.text);
                WelcomePanel.SetActive(false);

                if (DoLog) {
                    Debug.Log("Logged in successfully");
                }
                // A saved "Player Balance" key selects the import path; without it, the account's
                // online data is loaded instead.
                if (PlayerPrefs.HasKey("Player Balance")) {
                    InitialSetup.DoImport();
                }
                else {
                    LoadOnlineData.LoadCombuData();
                }

                NewsFeed.NewsLoad();

                // Clearing this flag lets the next Start log in automatically again.
                if (PlayerPrefs.HasKey("Dont Log In")) {
                    PlayerPrefs.DeleteKey("Dont Log In");
                }
            }
            else
            {

                // On failure the welcome panel is forced visible, and the service's error text is
                // appended to the message.
                if (!WelcomePanel.activeInHierarchy)
                {
                    WelcomePanel.SetActive(true);
                }
                registerError.text = "Login failed: " + error;
            }
        }

        public void UserRegister()
        {
            if (string.IsNullOrEmpty(RegisterNameField.text) || string.IsNullOrEmpty(RegisterPasswordField.text) || string.IsNullOrEmpty(emailAddress.text))
            {
                RegisterScreenMessageText.text = "Enter your credentials";
                return;
            }

            // The new account is seeded with any local species records and purchase data, so
            // progress made before registering carries over. Both save counters start at 0.
            CFSUser user = new CFSUser();
            user.userName = RegisterNameField.text;
            user.password = RegisterPasswordField.text;
            user.email = emailAddress.text;
            user.character = string.Empty;

            if (PlayerPrefs.HasKey("Species Records"))
            {
                user.personalRecords = PlayerPrefs.GetString("Species Records");
            }
            else
            { 
                user.personalRecords = string.Empty;
            }

            if (PlayerPrefs.HasKey("data"))
            {
                user.purchaseData = PlayerPrefs.GetString("data");
            }
            else 
            {
                user.purchaseData = string.Empty;
            }

            user.recordSaveNumber = 0;
            user.saveNumber = 0;

            RegisterScreenMessageText.text = "Loading...";

            // Registration completes asynchronously. On success the register fields are copied
            // into the login fields, and UserLogin runs after 2 seconds, which then follows the
            // normal OnUserLogin path.
            user.Update(delegate(bool success, string error)
            {
                registerError.text = string.Empty;
                if (success)
                {
                    RegisterScreenMessageText.text = "Account created! Logging you in.....";
                    PlayerPrefs.SetString(PlayerNameKey, RegisterNameField.text);

                    PlayerPrefs.SetString(PlayerPasswordKey, RegisterPasswordField.text);
                    MsgBox.Show(0, "Account created. Logging you in....", "Success!", MsgBoxButtons.OK, MsgBoxStyle.Information, (id, btn) => OkPressed(id, btn));
                    RegisterPanel.SetActive(false);
                    NameField.text = RegisterNameField.text;
                    Password.text = RegisterPasswordField.text;
                    WelcomePanel.SetActive(true); //Initial menu

                    vp_Timer.In(2f, UserLogin);
                    
                }
                else
                {
                    RegisterScreenMessageText.text = "Registration failed: " + error;
                }
            });
        }

        private void OkPressed(int id, DialogResult btn)
        {
            MsgBox.Close();
            return;
        }

        public void dontLogIn() {
            // Only the presence of this key is checked, so the stored value 0 does not matter.
            PlayerPrefs.SetInt("Dont Log In", 0);
            WelcomePanel.SetActive(false);
        }

        public void ResetPassword()
        {
            if (string.IsNullOrEmpty(NameField.text))
            {
                registerError.text = "Enter your username to reset your password";
                return;
            }

            // Uses the login name field, not UsernameField. On success the reset panel opens so
            // the emailed code can be entered there.
            User.ResetPassword(NameField.text, delegate (bool success, string error) {
                registerError.text = string.Empty;
                if (success) {
                    MsgBox.Show(0, "A reset password email has been sent.", "Success!", MsgBoxButtons.OK, MsgBoxStyle.Information, (id, btn) => OkPressed(id, btn));
                    RegisterPanel.SetActive(false);
                    ResetPasswordPanel.SetActive(true);
                }
                else {
                    registerError.text = "Password reset failed: " + error;
                }
            });

        }

        public void ChangePassword()
        {
            // The checks run in the order username, both new-password fields, code, then match,
            // and only the first one that fails is reported.
            if (string.IsNullOrEmpty(UsernameField.text))
            {
                ResetPasswordFeedbackText.text = "Enter your username!";
                return;
            }

            if (string.IsNullOrEmpty(NewPasswordField.text) || string.IsNullOrEmpty(ConfirmNewPasswordField.text))
            {
                ResetPasswordFeedbackText.text = "Enter new password in both fields!";
                return;
            }

            if (string.IsNullOrEmpty(CodeField.text))
            {
                ResetPasswordFeedbackText.text = "Enter the code from the email we sent you!";
                return;
            }

            if (NewPasswordField.text != ConfirmNewPasswordField.text)
            {

                ResetPasswordFeedbackText.text = "Make sure both passwords match!";
                return;
            }

            // On success the reset panel closes, and the user must log in again with the new
            // password.
            User.ChangePassword(0, UsernameField.text, CodeField.text, NewPasswordField.text, delegate (bool success, string error) {
                registerError.text = string.Empty;
                if (success) {
                    MsgBox.Show(0, "Your password was successfully changed, please log in again.", "Success!", MsgBoxButtons.OK, MsgBoxStyle.Information, (id, btn) => OkPressed(id, btn));
                    ResetPasswordPanel.SetActive(false);
                }
                else {
                    ResetPasswordFeedbackText.text = "Password reset failed: " + error;
                }
            });
        }

    }
