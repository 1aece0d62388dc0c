// One line of the tutorial, read from TutorialEventTree*.json by TutorialConversation.
public class DialogueNode
{
    // The node's position in the file.
    public int nodeID;
    public string nodeText;
    // 0: white balloon with blue text, otherwise blue balloon with white text.
    public int nodeColorBalloon;
    // Index into GameLogic.balloons.
    public int nodeSizeBalloon;
    // The node a tap goes to; -1 and -2: a tap does not go on (see TutorialButton).
    public int destinationNode;

    public DialogueNode(int nodeID, string nodeText, int colorBalloon, int sizeBalloon, int destinationNodeID)
    {
        this.nodeID = nodeID;
        this.nodeText = nodeText;
        nodeColorBalloon = colorBalloon;
        nodeSizeBalloon = sizeBalloon;
        destinationNode = destinationNodeID;
    }
}
