using UnityEngine;

/// <summary>
/// Shows an integer with digit sprites named "0" to "9" and a sign sprite named "plus" or "minus".
/// Every field other than unitDigit may be left empty.
/// </summary>
[System.Serializable]
public class DigitNumber {

	public UISprite unitDigit;//unit digit sprite
	public UISprite zecimalDigit;//zecimal digit sprite
	public UISprite hundredsDigit;//hundred digit sprite
	public UISprite thousandsDigit;//thousand digit sprite
	public UISprite signDigit;//plus or minus sprite
	public Vector2 signOffset;//the number of positions it needs to move acordinly to the number of digits it has
	public Vector2 unitPosition;//local position of number with 1 digit
	public Vector2 zecimalPosition;//local position of number with 2 digit
	public Vector2 hundredPosition;//local position of number with 3 digit
	public Vector2 thousandPosition;//local position of number with 4 digit
	/// <summary>
	/// When set, any value of 10 or more shows as 9, and -10 or less shows as -9.
	/// </summary>
	public bool limitToUnit;//dont show more then 1 unit digit

	//set the number sprites acordingly to the number send by param
	//returns the local position that this number needs to be set
	public Vector2 SetNumber(int number)
	{
		//limit the number to a single digit if needed
		//only uset on the stars
		if(limitToUnit && number/10!=0)
		{
			//hack to make the digit 9 if we exceed the digits allowed
			number=(number>0?9:-9);
		}

		//lets see if its a negative number
		if(number<0)
		{
			//passing to a positive value
			number=-number;
			
			//we need to disaply the signal
			if(signDigit)
			{
				// Negative values show minus, positive values show plus, and zero hides the sign.
				// The digits always use the absolute value.
				signDigit.enabled=true;
				signDigit.spriteName="minus";
			}
		}
		else if(number>0){
			//we dont need the negative prefix
			//if we have a sign digit show the plus sign
			if(signDigit)
			{
				signDigit.enabled=true;
				signDigit.spriteName="plus";
			}
		}
		else {
			//if zero we should hide the sign
			//if we do disable the sign digit
			if(signDigit)
			{
				signDigit.enabled=false;
			}
		}
					
		//calculate unit digit
		unitDigit.spriteName=(number%10).ToString();

		//calculate zecimal digit
		number/=10;
		
		//hide zecimal, hundreds and thousands digit
		//and return that the number its one digit only
		if(number==0)
		{
			// One digit, e.g. 7: only the unit sprite stays on, the sign sits at signOffset, and
			// unitPosition is returned.
			if(zecimalDigit){
				zecimalDigit.enabled=false;
			}

			if(hundredsDigit){
				hundredsDigit.enabled=false;
			}
			
			if(thousandsDigit){
				thousandsDigit.enabled=false;
			}
			
			//move sign sprites if we have any
			if(signDigit){
				signDigit.transform.localPosition=signOffset;
			}

			//returning position
			return unitPosition;
		}
		else{
			if(zecimalDigit){
				zecimalDigit.enabled=true;
				zecimalDigit.spriteName=(number%10).ToString();
			}
		}
		
		//calculate hundreds digit
		number/=10;
		
		//hide hundreds and thousands digit
		//and return that the number has two digits
		if(number==0)
		{
			if(hundredsDigit){
				hundredsDigit.enabled=false;
			}

			if(thousandsDigit){
				thousandsDigit.enabled=false;
			}

			//move sign sprites if we have any
			if(signDigit){
				// The sign moves by signOffset per digit. 42 puts it at signOffset*2 and returns
				// zecimalPosition.
				signDigit.transform.localPosition=signOffset*2;
			}

			return zecimalPosition;
		}
		else{
			if(hundredsDigit){
				hundredsDigit.enabled=true;
				hundredsDigit.spriteName=(number%10).ToString();
			}
		}
		
		//calculate thousands digit
		number/=10;
		
		//hide thousands digit
		//and return that the number has three digits
		if(number==0)
		{
			if(thousandsDigit){
				thousandsDigit.enabled=false;
			}
			
			//move sign sprites if we have any
			if(signDigit){
				signDigit.transform.localPosition=signOffset*3;
			}

			return hundredPosition;
		}
		else{
			if(thousandsDigit){
				thousandsDigit.enabled=true;
				thousandsDigit.spriteName=(number%10).ToString();
			}
		}
		
		//move sign sprites if we have any
		if(signDigit){
			// Only four digit sprites exist, so 12345 shows as 2345.
			signDigit.transform.localPosition=signOffset*4;
		}

		return thousandPosition;
	}
}
