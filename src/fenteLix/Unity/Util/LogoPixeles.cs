namespace fenteLix.Unity.Util {
	public partial class Logo {

	// The logo's art is missing: a blank placeholder of transparent pixels.
	static Logo () {
		width=height=8;
		cs=new string[height,width];
		for (int k = 0; k < height; k++)
			for (int j = 0; j < width; j++)
				cs[k, j] = "00000000";
	}
	}
}
