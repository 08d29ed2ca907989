/*
 * Sets the attached label to a random entry of possibleText, on Awake or on request.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TextRandomizer : MonoBehaviour {

	[SerializeField] private string[] possibleText;

    void Awake()
    {
        RandomizeText();
    }

    public void RandomizeText()
    {
        // The int Random.Range excludes its maximum, so the index stays within the array.
        int mine = Random.Range(0, possibleText.Length);

        gameObject.GetComponent<UILabel>().text = possibleText[mine];
        
    }
}
