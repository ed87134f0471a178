// Stand-in for the iTween animation helper: only the eased float step the game calls
using UnityEngine;

public static class iTween
{
    public static float FloatUpdate(float currentValue, float targetValue, float speed) =>
        currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
}
