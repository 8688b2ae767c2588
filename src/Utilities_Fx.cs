/*
 * On start, optionally schedules its own GameObject for destruction and optionally gives every
 * listed particle system one shared random start color.
 */
using UnityEngine;

public class Utilities_Fx : MonoBehaviour {

	/// <summary>
	/// Systems recolored when random_initial_color is on; an empty array leaves nothing to change.
	/// </summary>
	public ParticleSystem[] all_fx;

	public bool random_initial_color;

	/// <summary>
	/// Lifetime in seconds; zero or a negative value keeps the object alive.
	/// </summary>
	public float selfdestruct_in;

	void Start() 
	{

		if (selfdestruct_in > 0)
		{
				Destroy(gameObject, selfdestruct_in);

		}

	if (random_initial_color)
	{

	                // The int overload of Random.Range excludes the maximum, so this picks 0 to 5
	                // evenly, one per case below; e.g. 3 makes every system yellow.
	                int random_color_choice = UnityEngine.Random.Range(0, 6); //we have are choices

	                // Each case gives all systems the same color, so the effect stays one hue.
	                switch (random_color_choice)
	                {
	                        case 0:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.cyan;
	                                }

	                                break;

	                        case 1:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.green;
	                                }

	                                break;

	                        case 2:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.magenta;
	                                }

	                                break;

	                        case 3:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.yellow;
	                                }

	                                break;

	                        case 4:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.blue;
	                                }

	                                break;

	                        case 5:

	                                for (int i = 0; i < all_fx.Length; i++)
	                                {

	                                        all_fx[i].startColor = Color.red;
	                                }

	                                break;
	                }
	
	}
	
	}
}
