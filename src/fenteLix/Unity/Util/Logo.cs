using UnityEngine;

namespace fenteLix.Unity.Util {
	public partial class Logo {

	protected static Texture2D _texture ;

   
    protected static int width, height;
    protected static string[,] cs ; // A color string for every pixel

    public static Texture2D Texture {
        get {
            // The texture is built once on first access, so width, height and cs must be set
            // before that.
            if (_texture == null)
            {
                _texture = new Texture2D(width, height);

                _texture.SetPixels(CreateColors());

                
                // Apply uploads the pixels set above to the GPU; without it they are never shown.
                _texture.Apply();
            }
            return _texture;
        }
    }
    

    // Builds the pixel colors of the texture from the color strings
    protected static Color[] CreateColors()
    {
        Color[] cols = new Color[width * height];
        for (int k = 0; k < height; k++)
        {
            for (int j = 0; j < width; j++)
            {
                // Pixel (j, k) goes to index j + k*width, so row k of cs fills row k of the
                // texture; cs is indexed [row, column] and must be at least height by width.
                cols[j + k * width] = ColorFromString(cs[k, j]);
            }
        }
        return cols;
    }

    /// <summary>
    /// The string needs at least eight hex characters; a shorter one makes Substring throw.
    /// Example: "ff800080" gives red 1, green about 0.5, blue 0, alpha about 0.5.
    /// </summary>
    protected static Color ColorFromString(string s)
    { // Returns a Unity Color from a color string "rrggbbaa"
        return new Color(
        (float)System.Convert.ToInt32(s.Substring(0, 2), 16) / 255,
        (float)System.Convert.ToInt32(s.Substring(2, 2), 16) / 255,
        (float)System.Convert.ToInt32(s.Substring(4, 2), 16) / 255,
        (float)System.Convert.ToInt32(s.Substring(6, 2), 16) / 255);
    }
    
	
		
	}
}
