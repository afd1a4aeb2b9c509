using UnityEngine;

public class camrotate : MonoBehaviour
{
    public GameObject dramascene;
    // Start is called before the first frame update
    void Start()
    {
        // Invoke finds closeit by its string name, so renaming that method silently stops the
        // intro from ever ending.
        Invoke("closeit", 7);
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 25 degrees per second regardless of frame rate, about 175 degrees over the 7
        // second intro.
        transform.Rotate(0, Time.deltaTime * 25, 0);
    }
    public void closeit()
    {
        GameManager.instance.lightspanel.SetActive(true);
        dramascene.SetActive(false);
        // Deactivating this object last stops Update, so the spin ends along with the intro.
        gameObject.SetActive(false);
    }
}
