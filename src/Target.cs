/*
 * A spawned object launched upward from a random x with random spin. Clicking it, or an "arma2"
 * object hitting it, either scores or ends the game, depending on whether it carries the "bad"
 * tag. Every score change goes through GameManager.puntos and then rewrites the label. Ending the
 * game shows the panel and plays a sound, and three seconds later parar stops the camera audio and
 * loads scene 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


    public class Target : MonoBehaviour
    {
      
        public GameObject arma;
        private GameObject gover;
        private Rigidbody _rigidbody;
        private TextMeshProUGUI puntuacion;
        public ParticleSystem explosion;

        private float minSpeed = 12;
        private float maxSpeed = 16;
        private float maxTorque = 10;
        private float xRange = 4;
        private float ySpawnPos = -5;
        void Start()
        {
            
            puntuacion = GameObject.FindWithTag("score").GetComponent<TextMeshProUGUI>();
            gover = GameObject.Find("GameManager").GetComponent<GameManager>().gover;
            _rigidbody = GetComponent<Rigidbody>();
            // Force and torque are impulses, so the launch motion is set once here, and the spawn
            // position is applied afterwards.
            _rigidbody.AddForce(RandomForce(), ForceMode.Impulse);
            _rigidbody.AddTorque(RandomTorque(), RandomTorque(), RandomTorque(), ForceMode.Impulse);
            transform.position = RandomSpawnPos();
        }

        private Vector3 RandomForce()
        {
            // The launch impulse points straight up with a magnitude between minSpeed and maxSpeed
            // (12 to 16).
            return Vector3.up * Random.Range(minSpeed, maxSpeed);
        }

        private float RandomTorque()
        {
            return Random.Range(-maxTorque, maxTorque);
        }

        private Vector3 RandomSpawnPos()
        {
            // x falls between -4 and 4, y is -5 and z is zero.
            return new Vector3(Random.Range(-xRange, xRange), ySpawnPos);
        }


        private void OnTriggerEnter(Collider other)
        {
            // A non-bad object reaching the kill zone costs 10 points, but only while the score is
            // above 10: 15 drops to 5, while 10 stays 10.
            if (other.CompareTag("KillZone") && !gameObject.CompareTag("bad"))
            {
                Destroy(gameObject);
                if (GameObject.Find("GameManager").GetComponent<GameManager>().puntos > 10)
                    GameObject.Find("GameManager").GetComponent<GameManager>().puntos -= 10;
                puntuacion.text = "Puntuación " + GameObject.Find("GameManager").GetComponent<GameManager>().puntos.ToString();
            }
        }

        void Update()
        {
        }

        public void OnMouseDown()
        {
            // The weapon spawns one unit below the object and plays its "golpea" trigger in both
            // outcomes.
            GameObject weapon = Instantiate(arma, gameObject.transform.position - Vector3.up,
                Quaternion.identity);
            weapon.GetComponent<Animator>().SetTrigger("golpea");
            if(gameObject.CompareTag("bad"))
            {
                puntuacion.text = "Puntuación " + GameObject.Find("GameManager").GetComponent<GameManager>().puntos.ToString();
                Debug.LogFormat("Game Over {0} puntos.", GameObject.Find("GameManager").GetComponent<GameManager>().puntos);
                gover.SetActive(true);
                GetComponent<AudioSource>().Play();
                // A clicked bad object is not destroyed here, and the scene reload in parar
                // removes it.
                Invoke("parar", 3);
            }
            else
            {

                // Each good hit adds 100 points.
                GameObject.Find("GameManager").GetComponent<GameManager>().puntos += 100;
                puntuacion.text = "Puntuación " + GameObject.Find("GameManager").GetComponent<GameManager>().puntos.ToString();
                Destroy(gameObject);
            }
            // The explosion copy is destroyed after one second.
            Destroy(Instantiate(explosion,transform.position,Quaternion.identity),1f);  
           
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("arma2"))
            {
                Debug.Log("rebote!");
            }
            if (collision.gameObject.CompareTag("arma2") && !gameObject.CompareTag("bad"))
            {
                Debug.Log("rebote!2");
                GameObject.Find("GameManager").GetComponent<GameManager>().puntos += 100;
                puntuacion.text = "Puntuación " + GameObject.Find("GameManager").GetComponent<GameManager>().puntos.ToString();
                Destroy(gameObject);


            }
            // The three tag checks are independent, so an "arma2" hit logs the first message plus
            // one of the other two.
            if (collision.gameObject.CompareTag("arma2") && gameObject.CompareTag("bad"))
            {
                Debug.Log("rebote!3");
               
                puntuacion.text = "Puntuación " + GameObject.Find("GameManager").GetComponent<GameManager>().puntos.ToString();
                Debug.LogFormat("Game Over {0} puntos.", GameObject.Find("GameManager").GetComponent<GameManager>().puntos);
                gover.SetActive(true);
                GetComponent<AudioSource>().Play();
                Invoke("parar", 3);


            }
        }

        void parar()
        {
            GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Stop();
            SceneManager.LoadScene(0);

        }
    }
