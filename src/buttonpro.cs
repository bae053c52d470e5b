/*
 * Button that tints each listed graphic to its pressColor on pointer down and back to its
 * startColor on pointer up, invoking touchDown or touchUp. Active turns raycasts on this object's
 * Image on or off. While inactive, the graphics show pressColor and both pointer handlers do
 * nothing. Awake records start colors before setting Active, because the setter rewrites the
 * colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class buttonpro : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[HideInInspector] bool active=false;
	public targetGraphicsStruct[] targetImages;
	public bool activeOnAwake = true;
	public UnityEvent touchDown;
	public UnityEvent touchUp;

	Image currentImage;

	[HideInInspector]
	public bool Active
	{
		get { return active; }
		set { 
			active = value; 
			// An inactive button keeps the pressed tint and stops receiving raycasts on its own
			// Image.
			if(!  value)
			{
				currentImage.raycastTarget=false;
				if(targetImages.Length>0)
				{
					for(int i=0;i<targetImages.Length;i++)
					{
						if(targetImages[i].targetGraphic!=null)
						{
							targetImages[i].targetGraphic.color=targetImages[i].pressColor;
						}
					}
				}
			}
			else
			{
				currentImage.raycastTarget=true;
				if(targetImages.Length>0)
				{
					for(int i=0;i<targetImages.Length;i++)
					{
						if(targetImages[i].targetGraphic!=null)
						{
							targetImages[i].targetGraphic.color=targetImages[i].startColor;
						}
					}
				}
			}
		}
	}

	public void Awake()
	{
		// This must run first: it fetches currentImage, which the Active setter dereferences. It
		// also captures startColor before the setter can overwrite the graphics with pressColor.
		getImagesData();
		if (activeOnAwake)
			Active = true;
		else
			Active = false;
	}

	void getImagesData()
	{
		// An Image is expected on the same GameObject; the Active setter uses it without a null
		// check.
		currentImage = GetComponent<Image> ();

		if(targetImages.Length>0)
		{
			for(int i=0;i<targetImages.Length;i++)
			{
				if(targetImages[i].targetGraphic!=null)
				{
					targetImages[i].startColor=targetImages[i].targetGraphic.color;
				}
			}
		}
	}
		
	public void OnPointerDown (PointerEventData eventData)
	{
		if (active) {
			if (targetImages.Length > 0) {
				for (int i = 0; i < targetImages.Length; i++) {
					if (targetImages [i].targetGraphic != null) {
						targetImages [i].targetGraphic.color = targetImages [i].pressColor;
					}
				}
			}

			touchDown.Invoke ();
		}
	}
		
	public void OnPointerUp (PointerEventData eventData)
	{
		if (active) {
			if (targetImages.Length > 0) {
				for (int i = 0; i < targetImages.Length; i++) {
					if (targetImages [i].targetGraphic != null) {
						targetImages [i].targetGraphic.color = targetImages [i].startColor;
					}
				}
			}

			touchUp.Invoke ();
		}
	}
}
