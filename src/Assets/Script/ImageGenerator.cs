/*
 * Builds a score image on the CPU. It copies the background into a fresh texture, alpha-blends
 * fixed logos at set pixel offsets, then draws a cup icon followed by the score's digit sprites,
 * centred near a given point. GenerateImage drives the steps, WriteScoreOnImage lays out the
 * digits, and CombineTextures does every per-pixel blend; Start registers the component in
 * Collector.
 */
using UnityEngine;

public class ImageGenerator : MonoBehaviour {

    public Texture2D rushFightLogo;
    public Texture2D woofLogo;
    public Texture2D floatingCup;
    public Texture2D[] number;
    public Texture2D background;
    public Texture2D newImage;

    public Texture2D appstore;
    public Texture2D googleplay;

    public MeshRenderer quad;

    /// <summary>
    /// Smallest x at which the score row may begin; a centred row that would start further left is
    /// pushed right to this value.
    /// </summary>
    private int leftSpace = 23;

	// Use this for initialization
	void Start () {
        Collector.ImageGeneratorComponent = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Each call creates a new texture and stores it in newImage as well as returning it. Later
    /// overlays blend over earlier ones. All drawing goes through SetPixel, so the Apply at the end
    /// is what uploads the result to the GPU.
    /// </summary>
    public Texture2D GenerateImage( int _score)
    {
        newImage = new Texture2D(background.width, background.height, TextureFormat.ARGB32, false);
        newImage.SetPixels(background.GetPixels());

        CombineTextures( newImage, background, rushFightLogo, 40,     233); 
        CombineTextures( newImage, background, woofLogo,      605,    10);
        CombineTextures( newImage, background, googleplay,    0,      4);

        WriteScoreOnImage(newImage, background, _score, 198, 134, @"D:/imageTest/image.png");

        newImage.Apply();  
        
        return newImage;
    }

    private void WriteScoreOnImage(Texture2D _newImage, Texture2D _background, int _score, int x, int y, string filename)
    {
        string scoreToString = _score.ToString();
        int stringWidth = 0;
        
        for (int i = 0; i < scoreToString.Length; i++)
        {                                                                       
            // Each character is turned back into its digit and used as an index into number, so
            // number needs ten sprites ordered 0 to 9.
            int num = int.Parse(scoreToString[i].ToString());
            stringWidth += number[num].width;
        }

        stringWidth += floatingCup.width;
        // Centres the whole row, cup included, on x using integer division. Example: score 42 with
        // 20-pixel digits and a 30-pixel cup gives a width of 70, so the row starts at 198 - 35 =
        // 163; a start below leftSpace is clamped.
        int beginPixelPosition = x - stringWidth / 2;

        if (beginPixelPosition < leftSpace)
        {
            beginPixelPosition = leftSpace;
        }

        CombineTextures(_newImage, _background, floatingCup, beginPixelPosition, 122);
        beginPixelPosition += floatingCup.width;
        
        for (int i = 0; i < scoreToString.Length; i++)
        {
            int num = int.Parse(scoreToString[i].ToString());
            CombineTextures(_newImage, _background, number[num], beginPixelPosition, y);
            beginPixelPosition += number[num].width;
            stringWidth -= number[num].width;
        }
    }


    private void CombineTextures( Texture2D _newTexture, Texture2D _background, Texture2D _overlay, int offset_x, int offset_y)
    {
        Color overlayCol;
        Color newTextureCol;

        for (int i = 0; i < _overlay.height; i++)
            for (int j = 0; j < _overlay.width; j++)
            {

                // Pixels past the right or top edge of the background are skipped; the break
                // leaves only the current row, so the next row is still tried.
                if (j + offset_x >= _background.width || i + offset_y >= _background.height)
                {
                    break;
                }

                // The overlay colour is multiplied by its own alpha, alpha channel included. A
                // pixel with alpha 0.5 therefore adds half its colour and carries alpha 0.25, and
                // the destination keeps 1 - 0.25 = 0.75 of its value.
                overlayCol = _overlay.GetPixel(j, i) * _overlay.GetPixel(j, i).a;                           
                newTextureCol = _newTexture.GetPixel(j + offset_x, i + offset_y) * (1 - overlayCol.a);      
                _newTexture.SetPixel(j + offset_x, i + offset_y, newTextureCol + overlayCol );        
      }
    }
}
