/*
 * Builds the level scene. It loads a platform prefab from Resources, named by season and level in
 * story scenes, or otherwise by the scene name's last character plus a random index from 0 to 4,
 * and parents it under TD_Level. It then places a cave, or a portal on bastion 20, at the first
 * node of every Path-tagged object, facing the second node, so each path needs at least two nodes.
 * LevelManager.Start calls Init once, and Init then destroys this manager.
 */
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
    public static PrefabsManager Instance;

    public Transform cave;
    public Transform portal;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        string platformName = string.Empty;
        if(Application.loadedLevelName.Contains("story"))
        {
            platformName = "platform_" + DataManager.Instance.Season + DataManager.Instance.Level;
        }
        else
        {
            // For example, a scene name ending in 3 gives a name from platform_30 to platform_34.
            platformName = "platform_" + Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 1, 1) + 
                    Random.Range(0, 5);
        }

        Debug.Log("Platform name: " + platformName);

        if (GameObject.Find("TD_Level") == null)
        {
            Debug.LogWarning("No level set! TD_Level dosen't exist.");
            Debug.Break();
            return;
        }

        Transform levelTransform = GameObject.Find("TD_Level").transform;
        Transform level = Instantiate(Resources.Load(platformName, typeof(Transform))) as Transform;
        level.parent = levelTransform;

        level.gameObject.SetActive(true);

        // Start level
        // Do all instantiation in level like enemy path
        // Platform instance is dependent of the level

        Transform caveLevel = cave;
        if(DataManager.Instance.Bastion == 20)
        {
            caveLevel = portal;
        }

        GameObject[] paths = GameObject.FindGameObjectsWithTag("Path");
        foreach (GameObject go in paths)
        {
            Transform c = Instantiate(caveLevel) as Transform;
            // The spawn sits 0.75 along z from the first node; on bastion 20 the next line
            // replaces this with a local offset.
            c.position = go.GetComponent<TDPath>().nodes[0].transform.position + new Vector3(0, 0, 0.75f);
            if(DataManager.Instance.Bastion == 20)
            {
                c.localPosition = go.GetComponent<TDPath>().nodes[0].transform.localPosition - new Vector3(-1.0f, 0, 1.2f);
            }
            c.LookAt(go.GetComponent<TDPath>().nodes[1].transform);
        }

        Destroy(gameObject);
    }
}
