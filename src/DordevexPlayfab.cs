/*
 * Signs the player into PlayFab, moves players who only have a Combu account over to PlayFab, and
 * then loads their medals and the title news. Start reads the credentials saved in PlayerPrefs to
 * choose a path. With a saved email and password it logs in to PlayFab directly. With a saved name
 * and password but no email, it first authenticates with Combu, takes the email from that account
 * and registers a PlayFab user with it. Otherwise it shows the "No Account" screen. UserName,
 * UserEmail and UserPassword are shared by every request, so the Get*Details methods or
 * PlayerPrefs must fill them before a login or register call. Each failure handler either sends
 * the English error text to Google translation or shows it directly in a popup, depending on the
 * TranslateNews flag that CheckLanguage sets.
 */
using DoozyUI;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Combu;


    public class DordevexPlayfab : MonoBehaviour
    {
        /// <summary>
        /// Start copies this into PlayFabSettings.TitleId, and the login, register and recovery
        /// requests also send it.
        /// </summary>
        [BoxGroup("Settings")]
        public string TitleId = "YOUR_TITLE_ID";
        [BoxGroup("Settings")]
        public bool DoLog;
        /// <summary>
        /// PlayerPrefs key names. Which of these keys exist when Start runs decides whether the
        /// player logs in to PlayFab, migrates from Combu, or sees "No Account".
        /// </summary>
        [BoxGroup("Settings")]
        public string PlayerNameKey = "Player Name";
        [BoxGroup("Settings")]
        public string PlayerEmailKey = "Player Email";
        [BoxGroup("Settings")]
        public string PlayerPasswordKey = "Player Password";
        /// <summary>
        /// Coins passed to SIS.DBManager.IncreaseFunds when a gold count rises. Both the total and
        /// the weight gold medals use it, and the silver and bronze rewards work the same way.
        /// </summary>
        [BoxGroup("Settings")]
        public int GoldReward = 300;
        [BoxGroup("Settings")]
        public int SilverReward = 200;
        [BoxGroup("Settings")]
        public int BronzeReward = 100;
        /// <summary>
        /// UI element names that ShowMainMenu and HideMainMenu show or hide as one group.
        /// </summary>
        [BoxGroup("Settings")]
        public string[] MainMenuElements;

        /// <summary>
        /// Working credentials shared by all requests. They are filled from PlayerPrefs in Start or
        /// from the input fields by the Get*Details methods. UserName is later replaced by the
        /// PlayFab display name.
        /// </summary>
        [BoxGroup("Gathered Settings")]
        public string UserName;
        [BoxGroup("Gathered Settings")]
        public string UserEmail;
        [BoxGroup("Gathered Settings")]
        public string UserPassword;
        /// <summary>
        /// Current medal counts taken from the player's PlayFab virtual currency balances in
        /// GetPlayerInfoSucess.
        /// </summary>
        [BoxGroup("Gathered Settings")]
        public int GoldMedals;
        [BoxGroup("Gathered Settings")]
        public int SilverMedals;
        [BoxGroup("Gathered Settings")]
        public int BronzeMedals;
        [BoxGroup("Gathered Settings")]
        public int WeightGoldMedals;
        [BoxGroup("Gathered Settings")]
        public int WeightSilverMedals;
        [BoxGroup("Gathered Settings")]
        public int WeightBronzeMedals;

        [Header("Stored Data")]
        [BoxGroup("Gathered Settings")]
        public int m_GoldMedals;
        [BoxGroup("Gathered Settings")]
        public int m_SilverMedals;
        [BoxGroup("Gathered Settings")]
        public int m_BronzeMedals;
        [BoxGroup("Gathered Settings")]
        public int m_WeightGoldMedals;
        [BoxGroup("Gathered Settings")]
        public int m_WeightSilverMedals;
        [BoxGroup("Gathered Settings")]
        public int m_WeightBronzeMedals;

        /// <summary>
        /// Holds one formatted news item while NewsSuccess builds finalNews.
        /// </summary>
        string news;
        /// <summary>
        /// All news items joined together, which is either shown as it is or translated as a whole.
        /// </summary>
        string finalNews;
        [BoxGroup("Settings")]
        public Color NewsColor1;
        [BoxGroup("Settings")]
        public Color NewsColor2;
        /// <summary>
        /// Set by CheckLanguage. It controls both news translation and whether error texts are
        /// translated before they are shown.
        /// </summary>
        public bool TranslateNews;
        /// <summary>
        /// Alternates the news colors. It keeps its value between calls, so after a list with an
        /// odd number of items the next load starts with NewsColor2.
        /// </summary>
        private bool UseAltColor = false;

        public GameObject PopupGameObject;
        [BoxGroup("Playfab Login Inputs")]
        public InputField LoginEmailAddressField;
        [BoxGroup("Playfab Login Inputs")]
        public InputField LoginPasswordField;
        [BoxGroup("Combu Login Inputs")]
        public InputField CombuUserNameField;
        [BoxGroup("Combu Login Inputs")]
        public InputField CombuPasswordField;
        [BoxGroup("Register Inputs")]
        public InputField RegisterUserNameField;
        [BoxGroup("Register Inputs")]
        public InputField RegisterPasswordField;
        [BoxGroup("Register Inputs")]
        public InputField ReEnteredPasswordField;
        [BoxGroup("Register Inputs")]
        public InputField RegisterEmailAddressField;
        [BoxGroup("Combu Login Inputs")]
        public InputField NewDisplayNameField;
        [BoxGroup("Combu Login Inputs")]
        public InputField ConfirmDisplayNameField;
        [BoxGroup("UI Links")]
        public Button RegisterButton, LogInButton;
        [BoxGroup("UI Links")]
        public Text registerError;
        [BoxGroup("UI Links")]
        public Text RegisterScreenMessageText;
        [BoxGroup("UI Links")]
        public Text LoggedInText;
        [BoxGroup("UI Links")]
        public Text NewsText;
        /// <summary>
        /// Looked up in Start and again in BeginCombuMigration. LoadOnlineData loads the player's
        /// data after a PlayFab login or a Combu login.
        /// </summary>
        DordevexInitialSetup InitialSetup;
        DordevexLoadOnlineData LoadOnlineData;
        DordevexDoozyStart DoozyStart;
        /// <summary>
        /// Set by OnRegisterSuccess. It makes OnLoginSuccess upload the local PlayerPrefs data with
        /// SetUserData instead of loading the online data.
        /// </summary>
        bool CreatingAccount;
        [BoxGroup("UI Links")]
        public Text GoldMedalText;
        [BoxGroup("UI Links")]
        public Text SilverMedalText;
        [BoxGroup("UI Links")]
        public Text BronzeMedalText;
        [BoxGroup("UI Links")]
        public Text WeightGoldMedalText;
        [BoxGroup("UI Links")]
        public Text WeightSilverMedalText;
        [BoxGroup("UI Links")]
        public Text WeightBronzeMedalText;
        [BoxGroup("UI Links")]
        public Text ProfileNameText;
        [BoxGroup("UI Links")]
        public InputField EmailRecoverField;
        [BoxGroup("UI Links")]
        public InputField ConfirmEmailRecoverField;
        /// <summary>
        /// DoozyStart is found here because Start uses it. Deleting "Using PlayFab" means the flag
        /// only exists again after OnLoginSuccess sets it during this run.
        /// </summary>
        void Awake()
        {
            DoozyStart = FindObjectOfType<DordevexDoozyStart>();

            if (PlayerPrefs.HasKey("Using PlayFab"))
            {
                PlayerPrefs.DeleteKey("Using PlayFab");
            }
        }

        public void Start()
        {
            // Runs first so that TranslateNews is set before any login callback can report an
            // error.
            CheckLanguage();
            InitialSetup = FindObjectOfType<DordevexInitialSetup>();
            LoadOnlineData = FindObjectOfType<DordevexLoadOnlineData>();
            PlayFabSettings.TitleId = TitleId;

            //If the current user has logged in with Play Fab before, login with email and password
            if (PlayerPrefs.HasKey(PlayerEmailKey) && PlayerPrefs.HasKey(PlayerPasswordKey))
            {
                UserName = PlayerPrefs.GetString(PlayerNameKey);
                UserEmail = PlayerPrefs.GetString(PlayerEmailKey);
                UserPassword = PlayerPrefs.GetString(PlayerPasswordKey);
                DoozyStart.ShowElements();
                LoginToPlayFab();
            }
            //Check if the user has logged in with Combu before, but not Play Fab, then login using username and password
            else if (PlayerPrefs.HasKey(PlayerNameKey) && PlayerPrefs.HasKey(PlayerPasswordKey) && !PlayerPrefs.HasKey(PlayerEmailKey))
            {
                UserName = PlayerPrefs.GetString(PlayerNameKey);
                UserPassword = PlayerPrefs.GetString(PlayerPasswordKey);
                DoozyStart.ShowElements();
                // Combu authentication is delayed by one second with vp_Timer.
                vp_Timer.In(1, BeginCombuMigration);
            }
            else
            {
                if (DoLog)
                    UnityEngine.Debug.Log("No previous data found");
                // The "No Account" screen is shown half a second later through vp_Timer.
                vp_Timer.In(0.5f, ShowNoAccount);
            }
        }

        void ShowNoAccount()
        {
            DoozyUI.UIManager.ShowUiElement("No Account");
        }

        /// <summary>
        /// Tests whether the language code contains "en" anywhere. For example, "en-GB" turns
        /// translation off and "fr" turns it on.
        /// </summary>
        public void CheckLanguage()
        {
            if (!LocalizationManager.CurrentLanguageCode.Contains("en"))
            {
                if (DoLog)
                    UnityEngine.Debug.Log(string.Format("Current Language is: {0}({1}). News translation enabled", LocalizationManager.CurrentLanguage, LocalizationManager.CurrentLanguageCode));
                TranslateNews = true;
            }

            else
            {
                if (DoLog)
                    UnityEngine.Debug.Log(string.Format("Current Language is: {0}({1}). News translation disabled", LocalizationManager.CurrentLanguage, LocalizationManager.CurrentLanguageCode));
                TranslateNews = false;

            }
        }
        /// <summary>
        /// Logs the error and reports it, either translated by an asynchronous callback to
        /// TranslateErrorMessage or shown directly. It then hides the main menu and shows the Login
        /// screen so the player can enter the details again.
        /// </summary>
        private void OnLoginFailure(PlayFabError error)
        {
            UnityEngine.Debug.LogError(error.GenerateErrorReport());
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());

            HideMainMenu();
            UIManager.ShowUiElement("Login");
        }
        /// <summary>
        /// Reports the error the same way as the other handlers but leaves the UI as it is, so a
        /// news failure does not log the player out of the menus.
        /// </summary>
        private void NewsFailure(PlayFabError error)
        {
            UnityEngine.Debug.LogError(error.GenerateErrorReport());
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());
        }

        /// <summary>
        /// Looks up the helper objects again, because this path begins from Start's timer rather
        /// than from a PlayFab login.
        /// </summary>
        void BeginCombuMigration()
        {
            if (DoLog)
                UnityEngine.Debug.Log("Combu Client Version: 2.1.9");
            InitialSetup = FindObjectOfType<DordevexInitialSetup>();
            LoadOnlineData = FindObjectOfType<DordevexLoadOnlineData>();
            CombuUserLogin();
        }

        /// <summary>
        /// Authenticates with whatever UserName and UserPassword hold at the time. OnUserLogin
        /// receives the result.
        /// </summary>
        public void CombuUserLogin()
        {
            CombuManager.platform.Authenticate<CFSUser>(UserName, UserPassword, OnUserLogin);
        }

        /// <summary>
        /// Copies the typed Combu credentials into the shared fields. It must run before
        /// CombuUserLogin for the typed values to be used.
        /// </summary>
        public void GetCombuDetails()
        {
            UserName = CombuUserNameField.text;
            UserPassword = CombuPasswordField.text;
        }

        /// <summary>
        /// Copies the typed PlayFab credentials. It must run before LoginToPlayFab.
        /// </summary>
        public void GetPlayFabDetails()
        {
            UserEmail = LoginEmailAddressField.text;
            UserPassword = LoginPasswordField.text;
        }

        /// <summary>
        /// Copies the typed registration values. It must run before CreatePlayFabUser.
        /// </summary>
        public void GetRegisterDetails()
        {
            UserName = RegisterUserNameField.text;
            UserEmail = RegisterEmailAddressField.text;
            UserPassword = RegisterPasswordField.text;
        }

        /// <summary>
        /// On success, the Combu account's email becomes the PlayFab login email and is saved at
        /// once. ReEnteredPasswordField gets UserPassword because CreatePlayFabUser compares
        /// UserPassword with that field, and without this the migration would stop at the password
        /// check.
        /// </summary>
        protected void OnUserLogin(bool success, string error)
        {
            if (success) // if login is a success
            {
                if (DoLog)
                    UnityEngine.Debug.Log("Combu logged in successfully, creating Playfab account.");
                PlayerPrefs.SetString(PlayerEmailKey, CombuManager.localUser.email);
                UserEmail = PlayerPrefs.GetString(PlayerEmailKey);
                UIManager.HideUiElement("Combu Login");
                ReEnteredPasswordField.text = UserPassword;
                // Combu data is loaded before the PlayFab account is registered.
                LoadOnlineData.LoadCombuData();
                CreatePlayFabUser();
            }
            else if (TranslateNews)
            {
                I2.Loc.GoogleTranslation.Translate(error, "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            }

            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, "Login failed", error);
        }

        /// <summary>
        /// Logs in with the current UserEmail and UserPassword. The result goes to OnLoginSuccess
        /// or OnLoginFailure.
        /// </summary>
        public void LoginToPlayFab()
        {
            var request = new LoginWithEmailAddressRequest { Email = UserEmail, Password = UserPassword, TitleId = TitleId };
            PlayFabClientAPI.LoginWithEmailAddress(request, OnLoginSuccess, OnLoginFailure);
        }

        /// <summary>
        /// Saves the credentials so the next Start logs in automatically. The combined-info request
        /// runs asynchronously, so the menu, news and data steps below run without waiting for the
        /// medals and profile.
        /// </summary>
        private void OnLoginSuccess(LoginResult result)
        {
            PlayerPrefs.SetInt("Using PlayFab", 0);
            PlayerPrefs.SetString(PlayerEmailKey, UserEmail);
            PlayerPrefs.SetString(PlayerPasswordKey, UserPassword);
            PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest
            {
                PlayFabId = result.PlayFabId,
                InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
                {
                    GetPlayerProfile = true,
                    GetUserVirtualCurrency = true,
                }
            }, GetPlayerInfoSucess, GetPlayerInfoFailure);
            
            UIManager.HideUiElement("Login");
            ShowMainMenu();
            ReadTitleNews();

            // Right after registration the local progress is uploaded. Otherwise the online data
            // is loaded into the game.
            if (CreatingAccount)
                SetUserData();
            else
                LoadOnlineData.LoadPlayfabData();

        }

        void GetPlayerInfoFailure(PlayFabError playFabError)
        {
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(playFabError.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), playFabError.GenerateErrorReport());
        }

        /// <summary>
        /// If a currency key is missing, TryGetValue sets the medal field to 0 and leaves its text
        /// unchanged. ProcessTrophies runs only after all six counts are read, so it compares the
        /// server values.
        /// </summary>
        void GetPlayerInfoSucess(GetPlayerCombinedInfoResult result)
        {
            Dictionary<string, int> currencies = result.InfoResultPayload.UserVirtualCurrency;

            if (currencies.TryGetValue("WG", out WeightGoldMedals))
            {
                WeightGoldMedalText.text = WeightGoldMedals.ToString();
            }

            if (currencies.TryGetValue("WS", out WeightSilverMedals))
            {
                WeightSilverMedalText.text = WeightSilverMedals.ToString();
            }

            if (currencies.TryGetValue("WB", out WeightBronzeMedals))
            {
                WeightBronzeMedalText.text = WeightBronzeMedals.ToString();
            }

            if (currencies.TryGetValue("GO", out GoldMedals))
            {
                GoldMedalText.text = GoldMedals.ToString();
            }

            if (currencies.TryGetValue("SI", out SilverMedals))
            {
                SilverMedalText.text = SilverMedals.ToString();
            }

            if (currencies.TryGetValue("BR", out BronzeMedals))
            {
                BronzeMedalText.text = BronzeMedals.ToString();
            }

            ProcessTrophies();

            // The PlayFab display name replaces UserName and is saved under PlayerNameKey. Start
            // reads it back from there on the next launch.
            UserName = result.InfoResultPayload.PlayerProfile.DisplayName;
            UnityEngine.Debug.Log(string.Format("Player {0} was logged into PlayFab.", UserName));
            LoggedInText.text = UserName;
            ProfileNameText.text = UserName;
            PlayerPrefs.SetString(PlayerNameKey, UserName);
            UIManager.ShowUiElement("Player Data");

        }

        /// <summary>
        /// The password must exactly match ReEnteredPasswordField. Only the email and password are
        /// sent, and the display name is set later in SetDisplayName.
        /// </summary>
        public void CreatePlayFabUser()
        {
            if (UserPassword == ReEnteredPasswordField.text)
            {
                var request = new RegisterPlayFabUserRequest
                {
                    RequireBothUsernameAndEmail = false,
                    Email = UserEmail,
                    Password = UserPassword,
                    TitleId = TitleId
                };
                PlayFabClientAPI.RegisterPlayFabUser(request, OnRegisterSuccess, OnRegisterFailure);
            }
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), ScriptLocalization.Get("Password Error"));
        }


        /// <summary>
        /// Saves the new credentials and logs out of Combu if a Combu user is authenticated. It
        /// then opens the ChangeName screen, and the actual login happens only after a display name
        /// is set.
        /// </summary>
        private void OnRegisterSuccess(RegisterPlayFabUserResult result)
        {
            CreatingAccount = true;
            PlayerPrefs.SetString(PlayerEmailKey, UserEmail);
            PlayerPrefs.SetString(PlayerPasswordKey, UserPassword);

            UnityEngine.Debug.Log(string.Format("{0} was registered on PlayFab.", UserEmail));

            // Logout is given a null callback.
            if (CombuManager.localUser.authenticated) CombuManager.platform.Logout(null);

            UIManager.HideUiElement("Create Account");
            UIManager.ShowUiElement("ChangeName");
        }
        /// <summary>
        /// Puts the values that were tried back into the fields so the player can correct them
        /// without retyping. It then returns to the Create Account screen.
        /// </summary>
        private void OnRegisterFailure(PlayFabError error)
        {
            RegisterPasswordField.text = UserPassword;
            RegisterEmailAddressField.text = UserEmail;
            ReEnteredPasswordField.text = UserPassword;
            UnityEngine.Debug.LogError(error.GenerateErrorReport());
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());
            HideMainMenu();
            UIManager.ShowUiElement("Create Account");
        }

        /// <summary>
        /// Both email fields must match exactly, as a case-sensitive string comparison, before the
        /// request is sent.
        /// </summary>
        public void SendRecoveryEmail()
        {
            if (EmailRecoverField.text == ConfirmEmailRecoverField.text)
            {
                var request = new SendAccountRecoveryEmailRequest
                {
                    Email = EmailRecoverField.text,
                    TitleId = TitleId
                };

                PlayFabClientAPI.SendAccountRecoveryEmail(request, SendRecoveryEmailSuccess, SendRecoveryEmailError);
            }


            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), ScriptLocalization.Get("EmailError"));
        }

        void SendRecoveryEmailSuccess(SendAccountRecoveryEmailResult result)
        {
            UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("EmailTitle"), ScriptLocalization.Get("EmailMessage"));
        }

        void SendRecoveryEmailError(PlayFabError error)
        {
            UnityEngine.Debug.LogError(error.GenerateErrorReport());
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());
        }

        /// <summary>
        /// Both name fields must match. UserName takes the new name before the server answers.
        /// </summary>
        public void SetDisplayName()
        {
            if (NewDisplayNameField.text == ConfirmDisplayNameField.text)
            {
                UserName = NewDisplayNameField.text;

                var request = new UpdateUserTitleDisplayNameRequest
                {
                    DisplayName = NewDisplayNameField.text,
                };

                PlayFabClientAPI.UpdateUserTitleDisplayName(request, SetDisplayNameSuccess, SetDisplayNameError);
            }

            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), ScriptLocalization.Get("Name Change Error"));
        }


        /// <summary>
        /// Saves the name and logs in with the stored email and password. After a registration
        /// CreatingAccount is true, so that login uploads the local data. ShowMainMenu runs here
        /// right away and runs again in OnLoginSuccess.
        /// </summary>
        private void SetDisplayNameSuccess(UpdateUserTitleDisplayNameResult updateUserTitleDisplayNameResult)
        {
            PlayerPrefs.SetString(PlayerNameKey, UserName);
            UIManager.HideUiElement("ChangeName");

            //Proceed with login
            LoginToPlayFab();

            ShowMainMenu();
        }

        private void SetDisplayNameError(PlayFabError error)
        {
            UnityEngine.Debug.LogError(error.GenerateErrorReport());
            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            else
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());
        }

        /// <summary>
        /// Uploads three PlayerPrefs strings under the keys personalRecords, purchaseData and
        /// trophies. A missing PlayerPrefs key is sent as an empty string. Both OnLoginSuccess
        /// after registration and ProcessTrophies after a reward call this.
        /// </summary>
        void SetUserData()
        {
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>
            {
                {"personalRecords", PlayerPrefs.GetString("Species Records")},
                {"purchaseData", PlayerPrefs.GetString("data")},
                {"trophies", PlayerPrefs.GetString("Trophies")}
                }
            };

            PlayFabClientAPI.UpdateUserData(request, (updateUserDataResult) =>
            {
                UnityEngine.Debug.Log("Successfully updated user data");
            },
                (error) =>
                {
                    UnityEngine.Debug.Log(error.ErrorDetails);
                    if (TranslateNews)
                        I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
                    else
                        UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport());
                });
        }
        /// <summary>
        /// Receives the translated error text and shows it in the same popup used for untranslated
        /// errors.
        /// </summary>
        void TranslateErrorMessage(string result)
        {
            UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Error"), result);
        }

        #region UI Manipulation methods
        
        /// <summary>
        /// Requests the title news. NewsSuccess formats it and NewsFailure reports errors.
        /// </summary>
        public void ReadTitleNews()
        {
            PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest(), NewsSuccess, NewsFailure);
        }

        /// <summary>
        /// Each item is its title, timestamp and body followed by a blank line. Without translation
        /// the items alternate between the two colors. For example, three items that start with
        /// UseAltColor false get NewsColor1, NewsColor2 and NewsColor1, and the flag ends true.
        /// With translation no color tags are added, and the whole joined text is translated in one
        /// call.
        /// </summary>
        private void NewsSuccess(GetTitleNewsResult result)
        {
            news = string.Empty;
            finalNews = string.Empty;
            for (int i = 0; i < result.News.Count; i++)
            {
                if (TranslateNews)
                {
                    news = string.Format("{0}\n{1}\n{2}\n\n", result.News[i].Title, result.News[i].Timestamp, result.News[i].Body);

                }
                else if (!UseAltColor && !TranslateNews)
                {
                    news = string.Format("<color=#{0}>{1}\n{2}\n{3}</color>\n\n", ColorUtility.ToHtmlStringRGB(NewsColor1), result.News[i].Title, result.News[i].Timestamp, result.News[i].Body);
                    UseAltColor = true;
                }
                else if (UseAltColor && !TranslateNews)
                {
                    news = string.Format("<color=#{0}>{1}\n{2}\n{3}</color>\n\n", ColorUtility.ToHtmlStringRGB(NewsColor2), result.News[i].Title, result.News[i].Timestamp, result.News[i].Body);
                    UseAltColor = false;
                }
                    finalNews = finalNews + news;
            }

            if (TranslateNews)
                I2.Loc.GoogleTranslation.Translate(finalNews, "en", LocalizationManager.CurrentLanguageCode, OnTranslationReady);
            else
                NewsText.text = finalNews;
        }

        /// <summary>
        /// Called by the translation with the text in the current language, which replaces the news
        /// panel's text.
        /// </summary>
        public void OnTranslationReady(string result)
        {
            if (DoLog)
                UnityEngine.Debug.Log(result);
            NewsText.text = result;
        }

        void ShowMainMenu()
        {
            for (int i = 0; i < MainMenuElements.Length; i++)
            {
                UIManager.ShowUiElement(MainMenuElements[i]);
            }
        }

        void HideMainMenu()
        {
            for (int i = 0; i < MainMenuElements.Length; i++)
            {
                UIManager.HideUiElement(MainMenuElements[i]);
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Removes every whitespace character. For example, " a b\n" becomes "ab". A null input
        /// throws on ToCharArray.
        /// </summary>
        public static string RemoveWhitespace(string input)
        {
            return new string(input.ToCharArray()
                .Where(c => !char.IsWhiteSpace(c))
                .ToArray());
        }

        /// <summary>
        /// Keeps only regex word characters, which are letters, digits and underscore, plus dots.
        /// For example, "john.doe@x!" becomes "john.doex".
        /// </summary>
        public string CleanString(string input)
        {
            input = Regex.Replace(input, @"[^\w\._]", string.Empty);
            return input;
        }
        #endregion

        /// <summary>
        /// Both branches hide the main menu. A logged-in client sees Profile and any other client
        /// sees "No Account".
        /// </summary>
        public void TryOpenLogin()
        {
            if (PlayFabClientAPI.IsClientLoggedIn())
            {
                HideMainMenu();
                UIManager.ShowUiElement("Profile");
            }

            else
            {
                HideMainMenu();
                UIManager.ShowUiElement("No Account");
            }
        }


        /// <summary>
        /// Compares the server medal counts with the counts last saved in the "Trophies"
        /// PlayerPrefs string, which has six parts joined by underscores. Each category that rose
        /// gives one popup and one reward, however many medals were gained, and then the string is
        /// overwritten with the server counts. For example, if the saved string is "2_0_1_0_0_0"
        /// and the server gold count is 3, the player gets the "1st Total" popup and GoldReward
        /// coins, and the string becomes "3_0_1_..." so the next call gives no reward.
        /// </summary>
        public void ProcessTrophies()
        {
            bool update = false;
            UnityEngine.Debug.Log("Processing trophies");
            string result = PlayerPrefs.GetString("Trophies");
            // An empty saved string splits into one empty part. That part fails TryParse, which
            // sets m_GoldMedals to 0, and the other five m_ fields keep their earlier values.
            // Parts after the sixth are ignored.
            string[] trophies = result.Split(char.Parse("_"));
            UnityEngine.Debug.Log(string.Format("There are {0} Trophy scores loaded", trophies.Length));

            for (int i = 0; i < trophies.Length; i++)
            {
                if (i == 0)
                {
                    int.TryParse(trophies[i], out m_GoldMedals);
                }

                if (i == 1)
                {
                    int.TryParse(trophies[i], out m_SilverMedals);
                }

                if (i == 2)
                {
                    int.TryParse(trophies[i], out m_BronzeMedals);
                }

                if (i == 3)
                {
                    int.TryParse(trophies[i], out m_WeightGoldMedals);
                }

                if (i == 4)
                {
                    int.TryParse(trophies[i], out m_WeightSilverMedals);
                }

                if (i == 5)
                {
                    int.TryParse(trophies[i], out m_WeightBronzeMedals);
                }
            }

            // Only an increase counts. A lower server count gives no reward, but the lower value
            // is still written back below.
            if (GoldMedals > m_GoldMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("1st Total"));
                SIS.DBManager.IncreaseFunds("coins", GoldReward);
                update = true;
            }
            if (SilverMedals > m_SilverMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("2nd Total"));
                SIS.DBManager.IncreaseFunds("coins", SilverReward);
                update = true;
            }
            if (BronzeMedals > m_BronzeMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("3rd Total"));
                SIS.DBManager.IncreaseFunds("coins", BronzeReward);
                update = true;
            }
            if (WeightGoldMedals > m_WeightGoldMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("1st Weight"));
                SIS.DBManager.IncreaseFunds("coins", GoldReward);
                update = true;
            }
            if (WeightSilverMedals > m_WeightSilverMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("2nd Weight"));
                SIS.DBManager.IncreaseFunds("coins", SilverReward);
                update = true;
            }
            if (WeightBronzeMedals > m_WeightBronzeMedals)
            {
                UIManager.ShowNotification(PopupGameObject, 0f, true, ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("3rd Weight"));
                SIS.DBManager.IncreaseFunds("coins", BronzeReward);
                update = true;
            }

            // The order of the fields must match the indices that the parse loop above reads.
            string trophiesText = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", GoldMedals.ToString(), SilverMedals, BronzeMedals, WeightGoldMedals, WeightSilverMedals, WeightBronzeMedals);
            UnityEngine.Debug.Log(trophiesText);
            PlayerPrefs.SetString("Trophies", trophiesText);

            // Only a reward triggers an upload of the new Trophies string with SetUserData and an
            // increase of the saveNumber counter in PlayerPrefs.
            if (update)
            {
                SetUserData();

                int saveNumber = PlayerPrefs.GetInt("saveNumber");
                saveNumber++;
                PlayerPrefs.SetInt("saveNumber", saveNumber);
            }
        }
    }
