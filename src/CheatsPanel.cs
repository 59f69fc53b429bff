/*
 * Awake destroys the panel's own object as it loads. AddGold adds 100000 money, and ClearPrefs
 * wipes PlayerPrefs and reloads the current scene.
 */
using HorseRideShooter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;



public class CheatsPanel : MonoBehaviour
{


    void Awake()
    {
        Destroy(this.gameObject);
    }

    public void AddGold()
    {
        HorseRideShooter.GameManager.instance.AddMoney(100000);
    }
    public void ClearPrefs()
{
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
}
