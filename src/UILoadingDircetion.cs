/*
 * Shows a loading bar that fills from empty to full over about one second and then hides itself.
 * begin_Load starts LoadingProgress, which activates myFillObject and raises Mytexture.fillAmount
 * by 0.1 ten times, 0.1 s apart, before deactivating it. A single instance is kept in a static
 * field.
 */
using UnityEngine;
using System.Collections;

public class UILoadingDircetion : MonoBehaviour {

    private static UILoadingDircetion _instance = null;

    public  GameObject      myFillObject   = null;
    public  UITexture       Mytexture      = null;

    private float MyFillAmount = 0.0f;


    public static UILoadingDircetion Instance
    {

        get
        {
            // Logs an error but still returns null when no instance has woken.
            if (_instance == null)
            {
                Debug.LogError("UILoadingDircetion == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public  void    begin_Load()
    {
        StartCoroutine("LoadingProgress");
    }

    IEnumerator LoadingProgress()
    {

        myFillObject.SetActive(true);

        // Reset so that each run starts from an empty bar.
        MyFillAmount = 0.0f;

        for (int i = 0; i < 10; ++i)
        {
            MyFillAmount += 0.1f;
            Mytexture.fillAmount = MyFillAmount;

            yield return new WaitForSeconds(0.1f);

        }

        myFillObject.SetActive(false);

    }

}
