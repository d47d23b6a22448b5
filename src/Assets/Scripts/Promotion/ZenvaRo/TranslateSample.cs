/*
 * A TranslateSprite whose move can be halted, leaving the object where the last frame put it.
 */
namespace MIVIZA.ZenvaRo
{
    public class TranslateSample : TranslateSprite
    {
        public void stopAnimation()
        {
            isMoving = false;
        }
    }
}
