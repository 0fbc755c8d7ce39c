/*
 * Checks a card number's length, leading digits and Luhn checksum for the chosen card type;
 * checkoutpage sets cardtype from its drop-down and passes it back into validate.
 */
using System;


namespace prjstart
{
public class Creditcardvalidation
{   
    public string validcardtype = null;
    
     public string cardtype
     {
    	get{ return validcardtype;}
    	set{ validcardtype = value;}
     }  
     
     public bool validate(String crd,string cardnumber)
	{      
	
	               // validation

			// Starting from the right, every second digit is doubled and if the result is a two digit number
			// both digits are added together; the remaining digits are added as they are.

			// If the totals ends in zero then the card is valid, otherwise this is not a good card number.


			
		   byte[] ccn = new byte[16];
			int    nc  = 0;
			int    n;

			// Non-digits such as spaces or dashes are skipped, and a seventeenth digit returns
			// false at once so ccn never overflows.
			for (n = 0; n < cardnumber.Length; n++)
			{
				if (Char.IsDigit(cardnumber, n))
				{
				   if (nc == 16)
				   {
					   return false;
				   }
				   
				
					ccn[nc++] = byte.Parse(cardnumber[n].ToString());
				}
			}

			// ccn = the array of all digits in the passed credit card number, and 
			// nc = the number of credit card digits retrieved.
			

			// checking the length and the leading digits for the three known card types

			switch (crd)
			{
				// Any card type other than these three skips the length and prefix checks and goes
				// straight to the checksum.
				case "MasterCard":
					if (nc != 16) return false;
					if (ccn[0] != 5) return false;
					if (ccn[1] == 0 || ccn[1] > 5) return false;
					break;
				
				case "AmericanExpress":
					if (nc != 15)    return false;
					if (ccn[0] != 3) return false;
					if (ccn[1] != 4 && ccn[1] != 7) return false;
					break;
				
				case "Visa":
					
					if (nc != 16 && nc != 13) return false;
					if (ccn[0] != 4) return false;

					break;

			}

			int sum   = 0;
			int digit = 0;
			int addend = 0;
			

			for (n = nc - 1; n >= 0; n--)
			{
				digit = ccn[n];

				// Doubles every second digit counting from the rightmost: for 16 digits that is
				// indices 14, 12 ... 0, and for 13 digits the odd indices. A doubled 7 gives 14,
				// which is added as 1 + 4 = 5.
				if ((n % 2) == (nc % 2))
				{
					digit *= 2;

					addend = digit / 10 + digit % 10;
					sum += addend;
				}
				else
				{
					sum += digit;
				}
			}

			// An empty or all-zero number would pass the modulo test, so a zero sum is rejected.
			if (sum == 0) return false;

          
			return (sum % 10 == 0);
		}
	


}

	
	

}
