/*
 * Counts coins. A silver coin adds 1 and a gold coin adds 100, both to the saved TotalCoins in
 * PlayerPrefs and to this scene's counter shown in Text_Coins. Other coin names are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    private Text Text_Coins;
    private int NewCoinsCollected;

    void Awake()
    {
        Text_Coins = GameObject.Find("Text_Coins").GetComponent<Text>();
        // Shows 0 at scene start, since the counter starts at its default value.
        Text_Coins.text = NewCoinsCollected.ToString();
    }

    public void FncCoinCollected(string coinType)
    {
        switch (coinType)
        {
            case "CoinSilver":
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1);
                NewCoinsCollected += 1;
                Text_Coins.text = NewCoinsCollected.ToString();
                break;

            case "CoinGold":
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
                NewCoinsCollected += 100;
                Text_Coins.text = NewCoinsCollected.ToString();
                break; 
        }
    }
}
