using UnityEngine;
using System.Collections;
using System.IO;

public class BossCustomFaceScript : MonoBehaviour 
{
	void Start () 
	{
        if (GameModel.instance.playerInfo.customBossFace != null)
        {
            renderer.material.mainTexture = GameModel.instance.playerInfo.customBossFace;
        }
        else
        {
            //Check if the file exists
            if (File.Exists(GameModel.instance.playerInfo.CUSTOM_FACE_PATH))
            {
                StartCoroutine(ConvertToTexture());

            }
            else
            {
                print("NO TEXTURE OR PNG :(");
            }
        }
	}

    public void RefreshFaceTexture()
    {
        if (GameModel.instance.playerInfo.customBossFace != null)
        {
            renderer.material.mainTexture = GameModel.instance.playerInfo.customBossFace;
        }
    }

    private IEnumerator ConvertToTexture()
    {
        WWW www = new WWW("file://" + GameModel.instance.playerInfo.CUSTOM_FACE_PATH);
        yield return www;

        if(www.error != null) {
            print("ERROR : " + www.error);
            www.Dispose();
        }
        else  {
            Texture2D tempTexture = www.texture;
            int width = tempTexture.width;
            int height = tempTexture.height;

            Texture2D loadedTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            www.LoadImageIntoTexture(loadedTexture);
            www.Dispose();
            Destroy(tempTexture);
            GameModel.instance.playerInfo.SetCustomFace(loadedTexture);
            // Reads back the stored customBossFace rather than loadedTexture, so the material
            // shows whatever SetCustomFace kept.
            renderer.material.mainTexture = GameModel.instance.playerInfo.customBossFace;
        }
    }
}
