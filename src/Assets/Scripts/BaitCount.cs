/*
 * Writes the stored quantities of seven baits into baitNumbers as two-digit labels each time the
 * object is enabled, so baitNumbers needs at least seven entries.
 */
using UnityEngine;

public class BaitCount : MonoBehaviour {

    public EasyFontTextMesh[] baitNumbers;

    private void OnEnable()
    {
        BaitsLogicNumber();
    }
    public void BaitsLogicNumber()
    {
       

        for(int i = 0; i < 7; i++)
        {
            // A quantity of 5 shows as x05 and 42 shows as x42, while 100 or more is capped at
            // x99.
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + i) <= 9)
            {
                baitNumbers[i].Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + i);
            } else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + i) >= 100)
            {
                baitNumbers[i].Text = "x99";
            } else
            {
                baitNumbers[i].Text = "x"+ EncryptedPlayerPrefs.GetInt("BaitQuantity" + i).ToString() ;
            }

        }

    }

}
