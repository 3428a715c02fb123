/*
 * Draws the player's HUD with immediate-mode GUI. The corner shows an icon and count for the
 * selected goo colour, red or white, taken from ObjectManager.scr_gunGooStorage. A centre icon
 * fades out after displayRedBlock or displayWhiteBlock is called, and a red full-screen vignette
 * tracks the heat from the parent's playerHealthSystemJS. FixedUpdate refreshes the count strings,
 * font size, fade and vignette, while OnGUI only draws and stops once the game manager reports
 * levelEnded.
 */
using UnityEngine;

[System.Serializable]
public class uiHandler : MonoBehaviour {
    public Texture[] uiObjects;
    public Font font;
    GUIStyle redStyle;
    GUIStyle whiteStyle;
    GUIStyle vignetteStyle;
    playerHealthSystemJS heatMeter;
    string state;
    string color;
    bool changed;
    Texture vignetteTexture;
    string white;
    string red;
    Color guiColor;
    Color vignetteColor;
    SpriteRenderer fadeObject;
    int digitCount = 0;
    bool warningAlphaIncreasing = true;
    float warningAlpha;
    float warningAlphaChange = .035f;

    public void  Start (){
        fadeObject = (SpriteRenderer)GameObject.Find("FadeObject").GetComponent(typeof(SpriteRenderer));
        vignetteColor = Color.red;
        vignetteColor.a = 0;
        heatMeter = (playerHealthSystemJS)transform.parent.GetComponent(typeof(playerHealthSystemJS));
        guiColor = Color.white;

        whiteStyle = new GUIStyle();
        whiteStyle.font = font;
        // Sizes scale with screen width against a 1920 reference using integer arithmetic: at 960
        // wide, 75 × 960 / 1920 = 37.
        whiteStyle.fontSize = 75 * Screen.width/1920;
        whiteStyle.alignment = TextAnchor.MiddleCenter;
        whiteStyle.contentOffset = new Vector2(-6.5f * Screen.width/1920, 3f * Screen.width/1920f);

        redStyle = new GUIStyle();
        redStyle.font = font;
        redStyle.fontSize = 75 * Screen.width/1920;
        redStyle.alignment = TextAnchor.MiddleCenter;
        redStyle.contentOffset = new Vector2(-6.5f * Screen.width/1920, 3f * Screen.width/1920f);
    }
    
    public void  FixedUpdate (){
        white = ObjectManager.scr_gunGooStorage.white.ToString();
        red = ObjectManager.scr_gunGooStorage.red.ToString();
        (color == "red" ? redStyle : whiteStyle).fontSize = System.Convert.ToInt32(scaleText());
        // The centre icon's alpha drops by 0.01 per physics step, so it fades from 1 over 100
        // steps before changed turns off its drawing.
        if(guiColor.a > 0)
            guiColor.a -= 0.01f;
        if(guiColor.a <= 0)
            changed = false;

        // The vignette alpha is heat divided by 100 and then scaled by 0.8.
        vignetteColor.a = ((heatMeter.getHeat() / 100) * 0.8f) ;
    }
    
    public void  OnGUI (){
        if (ObjectManager.scr_gameManager.levelEnded)
            return;

        if(changed){
            GUI.color = guiColor;
            centerDisplay();
            GUI.color = Color.white;
        }
        GUI.color = vignetteColor;
    	// Indexes 0, 2, 4 and 5 are used, so uiObjects needs at least six textures, with index 4
    	// as the vignette.
    	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), uiObjects[4]);

        GUI.color = Color.white;
        // The corner HUD alpha is the inverse of the fade sprite's alpha, so the HUD disappears as
        // the screen fades out.
        float alpha = (1- fadeObject.color.a);
        Color tempColor = GUI.color;
        tempColor.a = alpha;
        GUI.color = tempColor;

        cornerDisplay();

    }
    
    /// <summary>
    /// Font size depends on the selected colour's amount: under 100 gives 75, 100–999 gives 65, and
    /// 1000 or more gives 50, each multiplied by width/1920.
    /// </summary>
    public System.Object scaleText (){
    	System.Object fontSize = null;
        if(color == "red"){
            if( ObjectManager.scr_gunGooStorage.red >= 100 &&  ObjectManager.scr_gunGooStorage.red < 1000){
                fontSize = 65f * Screen.width / 1920f;
                digitCount = 3;
            }else if(ObjectManager.scr_gunGooStorage.red >= 1000){
                fontSize = 50f * Screen.width / 1920f;
                digitCount = 4;
            }else{
                fontSize = 75f * Screen.width / 1920f;
                digitCount = 1;
            }
        }else{
            if( ObjectManager.scr_gunGooStorage.white >= 100 &&  ObjectManager.scr_gunGooStorage.white < 1000){
                fontSize = 65f * Screen.width / 1920f;
                digitCount = 3;
            }else if(ObjectManager.scr_gunGooStorage.white >= 1000){
                fontSize = 50f * Screen.width / 1920f;
                digitCount = 4;
            }else{
                fontSize = 75f * Screen.width / 1920f;
                digitCount = 1;
            }
        }
        return fontSize;
    }
    
    public void  centerDisplay (){
        // The centre icon uses uiObjects[0] for red and uiObjects[2] for white. Its position and
        // size use integer division of the screen dimensions.
        if(color == "red")
            GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/20,Screen.height /3 - Screen.width/20, Screen.width/13, Screen.width/13), uiObjects[0]);
        else
            GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/20,Screen.height /3 - Screen.width/20, Screen.width/13, Screen.width/13), uiObjects[2]);
    }


    public void  cornerDisplay (){
        if(color == "red") {
            GUI.DrawTexture(new Rect(Screen.width * .05f, Screen.height * .025f, Screen.width/9, Screen.width/9), uiObjects[0]);
            GUI.Label(new Rect(Screen.width * .05f , Screen.height * .03f, Screen.width/9, Screen.width/9), red,redStyle);

            // In red mode a warning icon pulses, its alpha moving 0.035 per OnGUI call, so
            // reaching 1 from 0 takes 29 calls. OnGUI can run several times per frame, so the
            // pulse speed varies.
            GUI.color = new Color(1f, 1f, 1f, warningAlpha);
            GUI.DrawTexture(new Rect(Screen.width * .12f, Screen.height * .15f, Screen.width/27, Screen.width/27), uiObjects[5]);
            GUI.color = new Color(1f, 1f, 1f, 1f);
            if(warningAlphaIncreasing)
            {
                warningAlpha += warningAlphaChange;
                if(warningAlpha >= 1)
                    warningAlphaIncreasing = false;
            }
            else
            {
                warningAlpha -= warningAlphaChange;
                if(warningAlpha <= 0)
                    warningAlphaIncreasing = true;
            }
        }
        else {
            GUI.DrawTexture(new Rect(Screen.width * .05f, Screen.height * .025f, Screen.width/9, Screen.width/9), uiObjects[2]);
            GUI.Label(new Rect(Screen.width * .05f, Screen.height * .03f, Screen.width/9, Screen.width/9), white,whiteStyle);
            // Choosing white resets the pulse so the warning starts from transparent the next time
            // red is selected.
            warningAlpha = 0;
            warningAlphaIncreasing = true;
        }        
    }

    
    /// <summary>
    /// Selecting a colour sets the centre icon to full opacity and starts it drawing, and
    /// FixedUpdate then fades it.
    /// </summary>
    public void  displayRedBlock (){
        color = "red";
        guiColor.a = 1.0f;
        changed = true;
    }
    
    public void  displayWhiteBlock (){
        color = "white";
        guiColor.a = 1.0f;
        changed = true;
    }
}
