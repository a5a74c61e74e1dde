using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class storeManager : MonoBehaviour
{
    public string EmailAddress;

    public string purchaseSound;
    public string noPurchaseSound;

    public DordevexInitialSetup InitialSetup;

    public int playerBalance = 100;
    public string[] itemName = new string[] { "Rod 2", "Rod 3", "Spod Rod", "Marker Rod", "Bait Boat", "Bivvy", "Cradle" };
    public string[] itemDesc = new string[] { "Rod Desc", "Rod Desc", "Spod Desc", "Marker Desc", "Bait Boat Desc", "Bivvy Desc", "Cradle Desc" };
    public int[] itemPrice = new int[] { 100, 100, 200, 300, 600, 400, 150 };
    public bool[] itemOwned = new bool[] { false, false, false, false, false, false, false, true, true, true };

    void Start()
    {
        if (PlayerPrefs.HasKey("Email"))
        {

            EmailAddress = PlayerPrefs.GetString("Email");
        }
    }

    public void addMoney(int earnings)
    {
        playerBalance = playerBalance + earnings;
        savePlayerBalance();
        SIS.DBManager.SetFunds("coins", playerBalance);
    }

    public void savePlayerBalance()
    {
        PlayerPrefs.SetInt("Player Balance", playerBalance);
    }

    public void CreatePrefsFile()
    {
        PlayerPrefs.SetInt("Player Balance", playerBalance);
    }

    public void loadPlayerBalance()
    {
        playerBalance = PlayerPrefs.GetInt("Player Balance");
    }

    void CreateItemPrefsFile()
    {
        PlayerPrefsX.SetBoolArray("Items Owned", itemOwned);
    }

    public void saveOwnedItems()
    {
        PlayerPrefsX.SetBoolArray("Items Owned", itemOwned);
    }

    public void loadOwnedItems()
    {
        itemOwned = PlayerPrefsX.GetBoolArray("Items Owned");
    }

    public void purchaseItem(int itemNumber)
    {
        if (!itemOwned[itemNumber])
        {
            if (playerBalance >= itemPrice[itemNumber])
            {
                playerBalance -= itemPrice[itemNumber];
                itemOwned [itemNumber] = true;
                Debug.Log(itemName[itemNumber] + " sucessfully purchased!");
                MasterAudio.PlaySound(purchaseSound);
                saveOwnedItems();
                savePlayerBalance();
            } 
            else
            {
                MasterAudio.PlaySound(noPurchaseSound);
                Debug.Log("You don't have enough money to buy this item!");
            }
        }
    }

    IEnumerator DoStartup()
    {
        yield return new WaitForSeconds(2f);

        if (PlayerPrefs.HasKey("Player Balance"))
        {

            loadPlayerBalance();

        }
        else
        {
            CreatePrefsFile();
        }

        if (PlayerPrefs.HasKey("Items Owned"))
        {

            loadOwnedItems();

        }
        else
        {

            CreateItemPrefsFile();
        }

    }

    public void LoadCloudData()
    {
        if (PlayerPrefs.HasKey("Email"))
        {

            EmailAddress = PlayerPrefs.GetString("Email");

            StartCoroutine(DownloadInt(EmailAddress + "_coins"));
        }
    }

    public void SaveCloudData()
    {
        if (PlayerPrefs.HasKey("Email"))
        {

            EmailAddress = PlayerPrefs.GetString("Email");
            StartCoroutine(UploadInt(playerBalance, EmailAddress + "_coins"));

        }
    }

    public IEnumerator UploadInt(int data, string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag

        yield return StartCoroutine(web.Upload<int>(data)); // here we start the upload, the upload data must be the same than the tag data (int in this example)

        if (web.isError)
        {            
            // the web upload fails
        }
        else
        {
            // the web upload is successful
            StartCoroutine(UploadBool(EmailAddress + "_items"));
        }


    }
    public IEnumerator DownloadInt(string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag

        yield return StartCoroutine(web.Download()); // here we start the download

        if (web.isError)
        {
            // the web download fails
        }
        else
        {
            // the web download is successful
            playerBalance = web.Load<int>(tag); // here we load the downloaded data if there are no problems
            PlayerPrefs.SetInt("Player Balance", playerBalance);
            Debug.Log("Loaded Player Balance from iCloud.");
            //Load game data
            StartCoroutine(DownloadBool(EmailAddress + "_items"));
        }
    }

    public IEnumerator UploadBool(string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag

        PlayerPrefsX.SetBoolArray("tempBools", itemOwned);
        string data = PlayerPrefs.GetString("tempBools");


        yield return StartCoroutine(web.Upload<string>(data)); // here we start the upload, the upload data must be the same than the tag data

        if (web.isError)
        {
            // the web upload fails
        }
        else
        {
            // the web upload is successful
            PlayerPrefs.DeleteKey("tempBools");
        }


    }
    public IEnumerator DownloadBool(string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag

        yield return StartCoroutine(web.Download()); // here we start the download

        if (web.isError)
        {
            // the web download fails
        }
        else
        {
            // the web download is successful
            PlayerPrefs.SetString("myBools", web.Load<string>(tag)); // here we load the downloaded data if there are no problems
            itemOwned = new bool[0];
            itemOwned = PlayerPrefsX.GetBoolArray("myBools");
            PlayerPrefs.DeleteKey("myBools");
            Debug.Log("Loaded Player Items from iCloud.");
            StartCoroutine(DownloadUnlimited(EmailAddress + "_unlimited"));

        }
    }
    public IEnumerator DownloadUnlimited(string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag

        yield return StartCoroutine(web.Download()); // here we start the download

        if (web.isError)
        {
            // the web download fails
        }
        else
        {
            // the web download is successful
            string data = web.Load<string>(tag);
            if (data == "true")
            {
                PlayerPrefsX.SetBool("Unlimited Owned", true); 
            }

            Debug.Log("Loaded Unlimited Giantica from iCloud.");
        }
    }

    void DoImport()
    {

    }

    public IEnumerator UploadUnlimited(string tag)
    {
        string myURL = "http://saveserver.example/carpfishsim/ES2.php";
        myURL += "?webfilename=myFile.txt&webusername=ES2&webpassword=YOUR_WEB_PASSWORD";

        ES2Web web = new ES2Web(myURL + "&tag=" + tag); // here we create the ES2Web object with our url and the tag
        string data;
        if (PlayerPrefs.HasKey("Unlimited Owned"))
        {
            data = "true";
        }
        else
        {
            data = "false";
        }
            yield return StartCoroutine(web.Upload<string>(data)); // here we start the upload, the upload data must be the same than the tag data
        
        if (web.isError)
        {
            // the web upload fails
        }

    }
}
