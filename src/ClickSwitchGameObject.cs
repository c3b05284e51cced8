/*
 * A button that cycles through Objects, showing one at a time and writing the shown index into
 * Textik.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSwitchGameObject : MonoBehaviour
{
    public GameObject[] Objects;
    GameObject m_current;

    public Text Textik;
    int index = 0;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(Click);
    }

    void Click()
    {
        if (Objects == null)
            return;
        // Wraps back to the first entry after the last one has been shown.
        if (index >= Objects.Length)
            index = 0;

        SetGameObject(Objects[index]);
        // The label shows the index just activated, since the increment comes after.
        Textik.text = index.ToString();
        ++index;
        
    }

    public void SetGameObject(GameObject gameObject)
    {
        // Only the previously shown object is turned off, so this switcher leaves one of its
        // objects active at a time.
        if (m_current != null)
            m_current.SetActive(false);
        m_current = gameObject;
        m_current.SetActive(true);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
