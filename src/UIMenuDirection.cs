/*
 * Slides a UI panel in from off-screen. UIReady, run from Awake, records the editor placement as
 * EndPos, pushes the panel _moveDirctionAmount local units toward the _UIPos side and records that
 * as ReadyPos. UIOpen snaps the panel to ReadyPos, waits mTime and then moves it to EndPos with
 * iTween over _moveDirctionTime. UIClose snaps it back to ReadyPos.
 */
using UnityEngine;
using System.Collections;


public class UIMenuDirection : MonoBehaviour
{

    

    public enum UIPOSTION : byte
    {
        LEFT    = 0,
        RIGHT   = 1,
        UP      = 2,
        DOWN    = 3,
    }

    public enum UISTATUS : byte
    {
        HIDE    = 0,
        READY   = 1,
        DONE    = 2,
        OUT     = 3,
    }

    public Vector3 ReadyPos;
    public Vector3 EndPos;

    public UIPOSTION _UIPos;

    public float _moveDirctionAmount = 2000f;
    public float _moveDirctionTime = 0.5f;

    public UISTATUS _UIStatus = UISTATUS.READY;

    public void Awake()
    {
        
        UIReady();
    }

    public void UIReady()
    {
       
        // Read before the shift, so the position set in the editor becomes the slide target.
        EndPos = gameObject.transform.position;
        if (_UIPos == UIPOSTION.LEFT)
        {
  
            // Example: LEFT with the default 2000 moves local x down by 2000, off the left side.
            gameObject.transform.localPosition -= new Vector3(_moveDirctionAmount, 0, 0);
        }

        if (_UIPos == UIPOSTION.RIGHT)
        {
            gameObject.transform.localPosition += new Vector3(_moveDirctionAmount, 0, 0);
        }

        if (_UIPos == UIPOSTION.UP)
        {
            gameObject.transform.localPosition += new Vector3(0, _moveDirctionAmount, 0);
        }

        if (_UIPos == UIPOSTION.DOWN)
        {
            gameObject.transform.localPosition -= new Vector3(0, _moveDirctionAmount, 0);
        }

        // Stored in world space, as is EndPos, because UIOpen and UIClose assign
        // transform.position.
        ReadyPos = gameObject.transform.position;
    }
    public void UIOpen(float mTime)
    {
        
        gameObject.transform.position = ReadyPos;
        // The string form passes mTime to UIMove as its argument and lets UIClose stop it by name.
        StartCoroutine("UIMove", mTime);
    }


    IEnumerator UIMove(float mTime)
    {
        
        yield return new WaitForSeconds(mTime);
        iTween.MoveTo(gameObject, EndPos, _moveDirctionTime);
    }

    /// <summary>
    /// Stops the wait and the iTween first so neither a pending nor a running slide can overwrite
    /// the snap back.
    /// </summary>
    public void UIClose()
    {
        
        StopCoroutine("UIMove");
        iTween.Stop(gameObject);
        gameObject.transform.position = ReadyPos;
    }
}
