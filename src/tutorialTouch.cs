/*
 * Animates an image as a repeating ripple: each frame it grows the scale and lowers alpha until
 * the x scale reaches range, then restarts tiny and opaque.
 */
using UnityEngine;
using UnityEngine.UI;
public class tutorialTouch : MonoBehaviour
{
    private Image objectImageComponent;
    public float speed,range,speedColor;
    
    void OnEnable(){
        objectImageComponent=gameObject.GetComponent<Image>();
        // Runs on each enable, so the ripple restarts from its smallest, fully opaque state.
        transform.localScale=new Vector2(0.001f,0.001f);
        objectImageComponent.color=new Color(objectImageComponent.color.r,objectImageComponent.color.g,objectImageComponent.color.b,1);
    }
    // Update is called once per frame
    void Update()
    {
        // Example: with speed 2 and range 1, each ripple lasts about (1 - 0.001) / 2, roughly half
        // a second.
        if(transform.localScale.x<range) {
            objectImageComponent.color=new Color(objectImageComponent.color.r,objectImageComponent.color.g,objectImageComponent.color.b,objectImageComponent.color.a-Time.deltaTime*speedColor);
            transform.localScale=new Vector2(transform.localScale.x+Time.deltaTime*speed,transform.localScale.y+Time.deltaTime*speed);
        } else {
            transform.localScale=new Vector2(0.001f,0.001f);
            objectImageComponent.color=new Color(objectImageComponent.color.r,objectImageComponent.color.g,objectImageComponent.color.b,1);
        }
    }
}
