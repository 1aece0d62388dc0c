/*
 * Loads the tutorial dialogue for the stored language from a JSON resource into a list of
 * DialogueNode objects, and keeps a current node whose fields the accessors return.
 * LoadDialogueTree must run before any accessor or SetNextNode, since it sets the first current
 * node.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialConversation
{
    public bool loaded = false;

    protected TextAsset dialogueFile;

    protected List<DialogueNode> conversationNodes;

    protected DialogueNode actualNode;

    protected JSONObject jsonDialogue;

    protected int nodeIndex;

    public TutorialConversation()
        : base()
    {
        conversationNodes = new List<DialogueNode>();

    }

    /// <summary>
    /// Language values 0 to 4 choose the resource. Any other value leaves dialogueFile as it was,
    /// which is null before the first load.
    /// </summary>
    public void LoadDialogueTree()
    {
        if (PlayerPrefs.GetInt("language") == 0)
        {
            dialogueFile = Resources.Load("TutorialEventTreeENG") as TextAsset;
        }else if (PlayerPrefs.GetInt("language") == 1)
        {
            dialogueFile = Resources.Load("TutorialEventTreeESP") as TextAsset;
        }else if (PlayerPrefs.GetInt("language") == 2)
        {
            dialogueFile = Resources.Load("TutorialEventTreePOR") as TextAsset;
        }else if(PlayerPrefs.GetInt("language") == 3)
        {
            dialogueFile = Resources.Load("TutorialEventTreeCHS") as TextAsset;
        }else if(PlayerPrefs.GetInt("language") == 4)
        {
            dialogueFile = Resources.Load("TutorialEventTreeCHT") as TextAsset;
        }

        // The node array is the first entry of the JSON root. Each numeric field is read as a
        // float and cast to int.
        jsonDialogue = new JSONObject(dialogueFile.text).list[0];
        for (nodeIndex = 0; nodeIndex < jsonDialogue.Count; nodeIndex++)
        {
            DialogueNode node = new DialogueNode((int)jsonDialogue.list[nodeIndex]["nodeID"].n,
                                jsonDialogue.list[nodeIndex]["nodeText"].str, (int)jsonDialogue.list[nodeIndex]["colorBalloon"].n, 
                                (int)jsonDialogue.list[nodeIndex]["sizeBalloon"].n, (int)jsonDialogue.list[nodeIndex]["destinationNodeID"].n);
            // Nodes are appended in file order, so a node's list position is the index that
            // SetNextNode takes.
            AddNode(node);
        }
        loaded = true;
        actualNode = conversationNodes[0];        
    }

    public int TutorialNodeId()
    {
        return actualNode.nodeID;       
    }

    public string CatNodeText()
    {
        return actualNode.nodeText;
    }

    public int CatColorBalloon()
    {
        return actualNode.nodeColorBalloon;
    }

    public int CatSizeBalloon()
    {
        return actualNode.nodeSizeBalloon;
    }

    public int DestinationNode()
    {
        return actualNode.destinationNode;
    }

    private void AddNode(DialogueNode node)
    {
        if (node == null)
        {
            return;
        }
        conversationNodes.Add(node);
    }

    /// <summary>
    /// A negative index such as -1 or -2 leaves the current node unchanged. An index at or past the
    /// list's count makes the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public void SetNextNode(int nextNodeIndex)
    {
        if (nextNodeIndex >= 0)
        {
            actualNode = conversationNodes[nextNodeIndex];
        }
    }
}
