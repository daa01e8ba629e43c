/*
 * Completes an achievement through the GameServiceManager found at Start, then opens an external
 * page; each Link method pairs one achievement with one page.
 */
using UnityEngine;

public class URLJump : MonoBehaviour
{
    GameObject gameServiceManager;
    GameServiceManager script;

    // Use this for initialization
    void Start ()
    {
        gameServiceManager = GameObject.Find("GameServiceManager");
        // Start has to run before either Link method is called, since both rely on this reference.
        script = gameServiceManager.GetComponent<GameServiceManager>();
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }
    
    public void LinkToDortedor()
    {
        script.Complete(AchievmentEnum.e_0_ようこそDortedorへ);
        Application.OpenURL("http://www.studio-site.example/sp/");
    }
    
    public void LinkToDraberel()
    {
        script.Complete(AchievmentEnum.e_1_ようこそちょゲつくへ);
        Application.OpenURL("https://contest-site.example/sp/");
    }

}
