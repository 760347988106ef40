using UnityEngine;

public class WebOpen : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
	      // Counts the cooldown down and clamps it at zero.
	      if(cooltime>0.0f)
				{
				 cooltime-= Time.deltaTime;
				 if(cooltime<0.0f)
				 {
					 cooltime =0.0f;
				 }
			 }


    }


	[SerializeField]
	string url;


	float cooltime;


	public void OpenUrl()
	{
		if( cooltime >0.0f)
		{
			return;
		}
		Application.OpenURL(url);
		// Ignores repeated taps for 1.5 seconds so the browser is opened only once.
		cooltime = 1.5f;

	}
}
