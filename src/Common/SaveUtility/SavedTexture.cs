/*
 * Plain holder for a texture kept as a string, together with its width and height.
 */
namespace MIVIZA.Common
{
	public class SavedTexture
	{
		public string texture;
		public int width;
		public int height;
	}
}
