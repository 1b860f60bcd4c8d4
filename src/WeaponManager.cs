/*
 * Maps the selected weapon index to a damage value and stores the selection in PlayerPrefs under
 * CurrentWeapon. The enemy scripts read this damage for each bullet hit.
 */
using UnityEngine;

public class WeaponManager:Singleton<WeaponManager>
{
    public UIController uiController;

    public int currentWeapon = 1;
    // Use this for initialization
    void Awake ()
        {
        // With no stored key this defaults to weapon 1, which deals 30 damage.
        currentWeapon = PlayerPrefs.GetInt ("CurrentWeapon",1);
        }
    public int GetCurrentWeaponDamage ()
        {
        switch (currentWeapon)
            {
            case 0:
                return 20;
            case 1:
                return 30;
            case 2:
                return 40;
            case 3:
                return 60;
            case 4:
                return 110;
            case 5:
                return 500;
            // Any other index, including a negative one, deals 20, the same as index 0.
            default:
                return 20;
                
            }
        }
    public void setCurrentWeapon (int index)
        {
        currentWeapon = index;
        // Saving the index lets the next Awake restore it.
        PlayerPrefs.SetInt ("CurrentWeapon", currentWeapon);
        }
    public int getCurrentWeapon ()
        {
        return currentWeapon;
        }
    
    }
