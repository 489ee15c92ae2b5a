/*
 * Shows a dialogue's sentences one at a time in a panel, typing one letter per frame. A dialogue
 * starts from the dialogue input while idle, or once when the player enters the trigger. While it
 * is active, the same input moves to the next sentence. When the queue is empty the dialogue ends,
 * which hides the panel and stops the audio.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    [TextArea(3, 10)]
    public string[] sentences;
}
public class DialogueSystem : MonoBehaviour
{
    private static DialogueSystem instance;
    public GameObject dialoguePanel;
    public TMP_Text dialogueText;

    private Queue<string> sentences;
    private bool dialogueActive = false;
    public Dialogue dialogue;

    /// <summary>
    /// Returns the cached instance, searching the scene whenever the cache is null.
    /// </summary>
    public static DialogueSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DialogueSystem>();
            }
            return instance;
        }
    }

    public AudioSource audioSource;
    public AudioClip npcClip;

    public InputHandler input;

    public void StartDialogue(Dialogue dialogue)
    {
        dialogueActive = true;
        audioSource.PlayOneShot(npcClip);
        dialoguePanel.SetActive(true);
        // Each start gets a fresh queue, so sentences left over from an earlier dialogue are
        // dropped.
        sentences = new Queue<string>();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // Reached on the call after the last sentence; for example, a three-sentence dialogue ends
        // on the fourth call.
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // The sentence still being typed stops, so two never mix.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void EndDialogue()
    {
        dialogueActive = false;
        dialoguePanel.SetActive(false);
        audioSource.Stop();
    }

    void Update()
    {
        if (input.GetStartDialogueInput() && dialogueActive)
        {
            DisplayNextSentence();
        }
        else if (input.GetStartDialogueInput() && !dialogueActive)
            StartDialogue(dialogue);
    }

    /// <summary>
    /// Clears the text, then adds one character per frame, so a 20-character sentence takes 20
    /// frames.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = "";
        foreach (char letter in sentence)
        {
            dialogueText.text += letter;
            yield return null;
        }
    }

    private bool triggered = false;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !triggered)
        {
            StartDialogue(dialogue);//automatic dialogue
            triggered = true;
        }
    }
}
