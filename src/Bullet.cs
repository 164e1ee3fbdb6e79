/*
 * Drives a projectile along the x axis at 3.5 units per second and destroys it on any trigger
 * contact or once its lifetime elapses, playing an impact sound on destruction. Players matched by
 * object name, or objects tagged Enemy, receive a hit first.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public float lifetime = 5f;
    public AudioClip bulletImpactSFX;

    float timer;
    float direction;

    public float Direction {
        set {
            // Only the sign is kept, so a zero value changes nothing, and a bullet whose direction
            // is never set keeps 0 and stays stationary.
            if (value > 0)
                direction = 1;
            if (value < 0)
                direction = -1;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (timer >= lifetime)
        {
            Destroy(gameObject);
        }
        timer += Time.deltaTime;
        
        rigidbody.velocity = new Vector3(direction*3.5f,0, 0);

      
	}

    private void OnTriggerEnter(Collider other)
    {
        //Player
        if (other.name == "Light Character")
        { 
            GameController.Get.LightPlayer.GetHit(); 
        }

        if (other.name == "Dark Character")
        {
            GameController.Get.DarkPlayer.GetHit();
        }
       
        //Enemy
        if (other.tag == "Enemy")
        {
            IEnemy enemy = other.GetComponent(typeof(IEnemy)) as IEnemy;
            enemy.GetHit();
        }

        Destroy(gameObject);
   
	}

    void OnDestroy()
    { 
        // The layer selects the first argument of the sound call, and other layers play nothing.
        if (gameObject.layer == 8)
        { GameController.Get.PlayOneShot(true, bulletImpactSFX); }
        if (gameObject.layer == 9)
        { GameController.Get.PlayOneShot(false, bulletImpactSFX); }
    }

}
