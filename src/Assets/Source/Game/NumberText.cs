/*
 * Animates a SpriteText counting from an old number to a new one over a given time, shown either
 * alone or as value/maximum. SetNumber sets the start text, and Update moves it toward the new
 * number each frame.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class NumberText : MonoBehaviour
{
    public enum NumberMode { Single, Double }

    bool running;
    float timer;
    float time;
    int nOld;
    int nNew;

    SpriteText st;

    int maxNumber;
    NumberMode mode;

    public void SetNumber(int numberOld, int numberNew, int max, float time, NumberMode mode)
    {
        nOld = numberOld;
        nNew = numberNew;
        this.time = time;
        timer = 0;
        maxNumber = max;
        this.mode = mode;
        
        st = GetComponent<SpriteText>();
        st.Text = nOld.ToString();
        running = true;
    }

    void Update()
    {
        if (running)
        {
            // Fraction of the time elapsed. For example, old 10, new 20, time 2 and timer 1 give t
            // = 0.5 and the text 15, because the step is truncated toward zero. With time 0 the
            // fraction is NaN, the test fails and the final number shows at once.
            float t = timer / time;
            if (t < 1f)
            {
                int midNumber = ((int)((nNew - nOld) * t));
                midNumber = nOld + midNumber;
				if(mode == NumberMode.Single)
				{
                	st.Text = midNumber.ToString();
				}
				else
					st.Text = midNumber.ToString() + "/" + maxNumber.ToString();
            }
            else
            {
                running = false;
				if(mode == NumberMode.Single)
                {
                	st.Text = nNew.ToString();
                }
				else
					st.Text = nNew.ToString() + "/" + maxNumber.ToString();
            }

            timer += Time.deltaTime;
        }
    }
}
