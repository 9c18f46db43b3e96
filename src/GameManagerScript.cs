/*
 * Holds the reward panel that AdsManager opens after a rewarded video and that
 * ClosedRewardedVedioPanel hides again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    public GameObject RewardedPanel;

    public static GameManagerScript instance;
    
    public void Awake()
    {
        // A later copy keeps its GameObject but does not replace instance.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);

        }
    }

    void Start()
    {
      
    }
    
    void Update()
    {
        
    }

    public void ClosedRewardedVedioPanel()
    {
        RewardedPanel.SetActive(false);

    }
}
