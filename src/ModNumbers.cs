/*
 * Reduces numerator/denominator to lowest terms every frame, also in the editor, by repeatedly
 * dividing out the largest common factor up to maxModNumber.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ModNumbers : MonoBehaviour
{
    public int numerator;
    public int denominator;

    public int resultNumerator;
    public int resultDenominator;

    public int maxModNumber = 100;

	// Update is called once per frame
	void Update () {
        CaculeteFraction();
	}

    /// <summary>
    /// Tries divisors from countLenght down to 1, divides both values by the first common one, and
    /// returns it; for 12 and 18 with a limit of 100 it returns 6 and leaves 2 and 3.
    /// </summary>
    public int GetMaxMod(ref int a,ref int b,int countLenght)
    {
        for (int i = countLenght; i >= 1; i-- )
        {
            if(a%i ==0 && b%i == 0)
            {
                a = a / i;
                b = b / i;
                return i;
            }
        }
        return 1;
    }

    [ContextMenu("CaculeteFraction")]
    public void CaculeteFraction()
    {
        resultNumerator = numerator;
        resultDenominator = denominator;
        // Stops once no factor above 1 remains within the limit; for 0/0 the loop never starts.
        while((resultNumerator != 0 || resultDenominator != 0) && GetMaxMod(ref resultNumerator,ref resultDenominator, maxModNumber )!=1)
        {
            
        }
    }



}
