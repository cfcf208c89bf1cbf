/*
 * Fills a ranking card with name, score and rank text, and loads the head image from the player
 * id's folder under the persistent data path.
 */
using UnityEngine;

public class OverPlayer : MonoBehaviour
{
    public UILabel nameText;

    public UILabel scoreText;

    public UILabel rankText;

    public UITexture headImgTexture;

    public void SetUp(string name, string score, string rank, string playerId)
    {
        nameText.text = name;
        scoreText.text = score;
        rankText.text = rank;

        string dirPath = Application.persistentDataPath + "/" + playerId;

        LoadImgs.LoadPersistentDataPathImg("head", dirPath, headImgTexture);
    }
}
