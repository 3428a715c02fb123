using UnityEngine;

[System.Serializable]
public class textboxBehaviour : MonoBehaviour {
    public string enterTextHere;
    GUIStyle style;

    public void  Start (){
    }
    
    public void  Update (){
    }
    //enter textHere give the height and width aif the gui. new Rect(x offset, y offset, width, height)
    public void  OnGUI (){
        // The box spans the middle 80% of the width and the bottom quarter of the height. On a
        // 1920x1080 screen it sits at 192,810 and is 1536x270.
        GUI.TextArea(new Rect(Screen.width * 0.1f, Screen.height * 0.75f, Screen.width - Screen.width * 0.2f, Screen.height - Screen.height * 0.75f), enterTextHere);
    }
}
