/*
 * Moves two UI layers with the mouse. The pointer's offset from screen centre is scaled and
 * clamped per layer, and each layer eases toward its point every frame; the middle layer eases
 * faster, at Damping divided by 0.75.
 */
using UnityEngine;

public class Paralax : MonoBehaviour
{
    public GameObject Mid;
    public GameObject Front;

    public float Damping = 10;
    public float MidOffset = 20;
    public float FrontOffset = 40;

    void Update()
    {
        float mousex = Input.mousePosition.x;
        float mousey = Input.mousePosition.y;
        float screenx = Screen.width;
        float screeny = Screen.height;

        // Ranges from -0.5 to 0.5 while the pointer is on screen.
        float mPercentX = mousex / screenx - 0.5f; //0.5f is dead center
        float mPercentY = mousey / screeny - 0.5f; //0.5f is dead center

        Vector2 midPos = new Vector2(CalcOffset(MidOffset, mPercentX), CalcOffset(MidOffset, mPercentY));
        Vector2 frontPos = new Vector2(CalcOffset(FrontOffset, mPercentX), CalcOffset(FrontOffset, mPercentY));

        //Speed Things Up?
        float Speeder = 0.75f;
        Mid.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(Mid.GetComponent<RectTransform>().anchoredPosition, midPos, (Damping / Speeder) * Time.deltaTime);
        Front.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(Front.GetComponent<RectTransform>().anchoredPosition, frontPos, Damping * Time.deltaTime);
    }

    float CalcOffset(float Offset, float PercPos)
    {
        // Doubling Offset maps ±0.5 to ±Offset, so the pointer at the right edge with MidOffset 20
        // gives 20. The clamp holds off-screen pointer positions to that range.
        return Mathf.Clamp((Offset * 2) * PercPos, -Offset, Offset);
    }
}
