/*
 * Handles a tap on a bottle. The tap may count a step of task 3 or 4, then plays collect effects
 * and adds a random coin reward. OnEnable turns the tap collider back on only while
 * settingsButton's collider is enabled. DownBottle plays the drop animation and sound, and
 * DeactivateBottle hides the parent.
 */
using UnityEngine;

public class BottleButton : MonoBehaviour {

    public CircleCollider2D settingsButton;
    public GameObject taskButton;

    private void OnEnable()
    {
        
        if(settingsButton.enabled)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        
    }

    void DownBottle()
    {
        GetComponent<Animator>().SetBool("Down", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX3(2, 1f, 1f);
    }

    void DeactivateBottle()
    {
        transform.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {

        
        //Task complete logic
        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            // Steps only count down while above zero. Reaching 0 marks the task button complete;
            // otherwise its text shows what remains, so 3 becomes 2 and reads Mission2-1, 2,
            // Mission2-2.
            if(EncryptedPlayerPrefs.GetInt("Steps") > 0)
            {
                EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);

                if (EncryptedPlayerPrefs.GetInt("Steps") == 0)
                {
                    taskButton.GetComponent<Animator>().SetBool("Task", true);
                    taskButton.GetComponent<Animator>().SetTrigger("Boing");
                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
                }
                else
                {

                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission2-2");
                }
            }
            
         
        }
        
        

        // The collider goes off first, so the bottle cannot be tapped again until OnEnable turns
        // it back on.
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Down", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
        CoinParticle.particlePosition = transform.position;
        GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 1f);
        CoinParticle.CallNonStaticEmission(10, 1);
        GetComponent<AudioFromAnim>().PlayAudioSFX3(0, 1f, 1f);
        // Random.Range with int bounds excludes the upper bound, so the roll is 1, 2 or 3, giving
        // 15, 20 or 25 coins.
        int randomCoins = Random.Range(1, 4);
        switch (randomCoins)
        {
            case 1:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 15);
                break;
            case 2:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 20);
                break;
                case 3:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 25);
                break;
        }

    }
    

    

}
