/*
 * Startup component that loads static records into the Item registry, then the player profile from
 * PlayerPrefs, falling back to the DefaultProfile string. It saves the profile locally on pause
 * and quit and sends it to the server on quit, 60 seconds after Awake and every 300 seconds after
 * that.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DataLoader : MonoBehaviour
{
    public string DefaultProfile;
    public string DefaultScene;

    void Awake()
    {
        Serializer.LoadDB();
        LoadProfile();
        // A profile with no progress in episode 0 is swapped for the default one, which also
        // clears the items already loaded.
        if (PPlayer.episodeProgress[0] == 0) LoadProfile(true); 

        if (PPlayer.firstStart) {
            PPlayer.firstStart = false;
            if (!string.IsNullOrEmpty(DefaultScene))
            {
                Application.LoadLevel(DefaultScene);
            }
        }

        foreach (PHero h in PItem.GetAll<PHero>())
        {
            if (h.level <= 0) h.level = 1;
        }
        
        // Named by string, so renaming the method stops the schedule.
        InvokeRepeating("SaveProfileOnServer",60,300);
    }

    void OnApplicationQuit()
    {
        SaveProfile();
        SaveProfileOnServer();
    }

    void OnApplicationPause(bool status)
    {
        if (status)
        {
            SaveProfile();
        }
    }

    public void LoadProfile(bool Default = false)
    {
        string profile = PlayerPrefs.GetString("current");
        if (string.IsNullOrEmpty(profile) || Default)
        {
            profile = DefaultProfile;
            Default = true;
        }

        Serializer.DeserializePlayer(profile, true);
        if (PItem.GetAll<PPlayer>().Count == 0)
        {
            new PPlayer();
            PPlayer.firstInit();
        }
        Onliner.sendStat(string.Empty);
    }

    public static void SaveProfile()
    {
        PlayerPrefs.SetString("current", Serializer.SerializePlayer());
    }

    public void SaveProfileOnServer()
    {
        StartCoroutine(DataTransfer.Save(Serializer.SerializePlayer()));
        StartCoroutine(DataTransfer.GetSelfInfo());
    }
    
    public void ClearProfile()
    {
        PItem.RemoveAll();
        PlayerPrefs.SetString("current", string.Empty);
    }
}
