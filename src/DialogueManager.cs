/*
 * Shows dialogueLines one at a time in a TextMeshPro, advancing on Space and stopping at the last
 * line.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public List<string> dialogueLines;

    public TextMeshPro dialogueText;

    private int currentLine = 0;

    void Start()
    {
        // The list must not be empty, or this index read throws.
        dialogueText.text = dialogueLines[currentLine];
    }

    void Update()
    {
        // With 3 lines, index 2 is the last, since 2 < 2 fails.
        if(Input.GetKeyDown(KeyCode.Space) && currentLine < dialogueLines.Count - 1){
            currentLine ++;

            dialogueText.text = dialogueLines[currentLine];
        }
    }


}
