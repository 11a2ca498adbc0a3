/*
 * Drives the opacity of a sprite or sprite-font component on the same object, either as a timed
 * linear fade or as a continuous sine pulse. Awake picks which component to use from isFont, while
 * Reset sets isFont from whichever component is present. Hide, Show, FadeIn and FadeOut only set a
 * starting alpha and a per-second rate in speed, and Update applies that rate each frame using
 * TimerController.realDeltaTime. For fonts, the top colour's alpha is the master value and is
 * copied into the bottom, outline and shadow colours.
 */
using UnityEngine;

public class AlphaChange : MonoBehaviour {
    /// <summary>
    /// Alpha change per second used by Update when pingPong is off: positive fades in, negative
    /// fades out, and zero holds the current alpha.
    /// </summary>
    public float speed;
    public exSprite exsprite;
    
    public bool isFont;
    public exSpriteFont exfont;
    
    public float max = 1f;
    public bool pingPong;
    public float offset;
    /// <summary>
    /// Angular frequency of the pulse in radians per second; with the value 1 the absolute sine
    /// repeats every pi seconds.
    /// </summary>
    public float frequent = 1f;
    
    public bool randomOffset;
    /// <summary>
    /// Scales the pulse peak, so alpha swings between 0 and factor; for example, 0.5 gives a range
    /// of 0 to 0.5.
    /// </summary>
    public float factor = 1f;
    
    /// <summary>
    /// When set, FadeIn keeps the current alpha as its start instead of forcing 0; FadeOut always
    /// starts from 1.
    /// </summary>
    public bool notResetFade;
    
    /// <summary>
    /// Color is a struct, so alpha is changed on a copy and the result has to be assigned back to
    /// the property.
    /// </summary>
    static Color WithAlpha ( Color color , float alpha  ){
        color.a = alpha;
        return color;
    }
    
    public virtual void  Awake (){
        if(isFont)
            exfont = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
        else
            exsprite = GetComponent(typeof(exSprite)) as exSprite;
        // A random phase between 0 and pi/2 keeps several pulsing objects from blinking in step.
        if(randomOffset)
            offset = Random.Range(0, Mathf.PI/2);
    }
    
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; a font component takes
    /// priority over a sprite when setting isFont.
    /// </summary>
    public virtual void  Reset (){
        exfont = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
        exsprite = GetComponent(typeof(exSprite)) as exSprite;
        if(exfont != null) isFont = true;
        else isFont = false;
    }
    
    public virtual void  Start (){
    }
    
    public virtual void  Hide (){
        // Zeroing speed stops any running fade, so Update does not move alpha away from the value
        // set here.
        speed = 0;
        if(isFont){
            exfont.topColor = WithAlpha(exfont.topColor, 0);
            exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
            exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
            exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);
        }else{
            exsprite.color = WithAlpha(exsprite.color, 0);
        }
    }
    
    public virtual void  Show (){
        speed = 0;
        if(isFont){
            exfont.topColor = WithAlpha(exfont.topColor, 1);
            exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
            exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
            exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);
        }else{
            exsprite.color = WithAlpha(exsprite.color, 1);
        }
    }
    
    public virtual void  FadeIn ( float _time  ){
        if(isFont){
            if(!notResetFade){
                exfont.topColor = WithAlpha(exfont.topColor, 0);
                exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
                exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
                exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);
            }
        }else{
            if(!notResetFade){
                exsprite.color = WithAlpha(exsprite.color, 0);
            }
        }
        // Rate that reaches full opacity in _time seconds: _time 0.5 gives speed 2, so Update
        // takes alpha from 0 to 1 in 0.5 s, or sooner from a nonzero start.
        speed = 1/_time;    
        
    }
    
    public virtual void  FadeOut ( float _time  ){
        if(isFont){
            exfont.topColor = WithAlpha(exfont.topColor, 1);
            exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
            exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
            exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);
        }else{
            exsprite.color = WithAlpha(exsprite.color, 1);
        }
        // Negative rate that takes alpha from 1 down to 0 in _time seconds.
        speed = -1/_time;
    }
    
    public virtual void  Update (){
        if(pingPong){
            if(isFont){
                // Real time since startup is unaffected by Time.timeScale, so the pulse keeps
                // running while scaled time is paused; with frequent 1, offset 0 and t = pi/2,
                // alpha equals factor.
                var alpha = factor*Mathf.Abs(Mathf.Sin(frequent*(Time.realtimeSinceStartup + offset)));
                exfont.topColor = WithAlpha(exfont.topColor, alpha);
                exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
                exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
                exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);            
            }else{
                var alpha = factor*Mathf.Abs(Mathf.Sin(frequent*(Time.realtimeSinceStartup + offset)));
                exsprite.color = WithAlpha(exsprite.color, alpha);
            }
        }else{
            if(isFont){
                // Alpha moves by rate times frame time and is then clamped to 0..1, so a finished
                // fade rests at its end value even though speed stays nonzero.
                exfont.topColor = WithAlpha(exfont.topColor, exfont.topColor.a + speed * TimerController.realDeltaTime);
                exfont.topColor = WithAlpha(exfont.topColor, Mathf.Clamp01(exfont.topColor.a));
                exfont.botColor = WithAlpha(exfont.botColor, exfont.topColor.a);
                exfont.outlineColor = WithAlpha(exfont.outlineColor, exfont.topColor.a);
                exfont.shadowColor = WithAlpha(exfont.shadowColor, exfont.topColor.a);
            }else{
                exsprite.color = WithAlpha(exsprite.color, exsprite.color.a + speed * TimerController.realDeltaTime);
                exsprite.color = WithAlpha(exsprite.color, Mathf.Clamp01(exsprite.color.a));
            }
        }
    }
}
