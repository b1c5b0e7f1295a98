using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Draws integers from the inclusive range between min and max. getRandom never repeats a number
/// until reset is called, while getSemi only avoids the previous number.
/// </summary>
public class Randomizer
{
	//stats
	private int min;
	private int max;
	private System.Random r = new System.Random();

	private int _nrLeft;
	public ArrayList asked = new ArrayList();//saves all asked numbers
	/// <summary>
	/// This sentinel means that no number has been drawn yet; getSemi tests for it.
	/// </summary>
	private int _lastNumber = -999999;
	
	//var
	public Randomizer(int _min,int _max)
	{
		min=_min;
		max=_max;
		// The count includes both ends, so 3..7 gives 5. Abs allows min to be greater than max.
		_nrLeft = Mathf.Abs(max-min)+1;
	}
	
	public Randomizer(NumberRange range)
	{
		min=range.min;
		max=range.max;
		_nrLeft = Mathf.Abs(max-min)+1;
	}
	
	//properties
	public int minimum
	{
		get{return min;}
	}
	
	public int maximum
	{
		get{return max;}
	}
	
	public int nrLeft
	{
		get{return _nrLeft;}
	}
	
	public int lastNumber
	{
		get{return _lastNumber;}
	}
	//Methods
	
	public int getRandom()
	{
		//first we check if there are available numbers, else we throw exception
		if(_nrLeft>0)
		{
			
			int ranTmp = randomNr(min,max);
			// Redraws until the number is not in asked. This only ends because _nrLeft > 0
			// guarantees that an unused number exists.
			ranTmp = checkIfRandom(ranTmp,asked);
			asked.Add(ranTmp);
			_lastNumber = ranTmp;
			
			_nrLeft-=1;
			
			return ranTmp;
		}else
		{
		   throw new System.Exception("You have generated all numbers between min and max, call reset if you want to begin again.("+min+","+max+")");
		}
	}
	
	public int getRandom(bool dontCheck)// if dontCheck is true then witch numbers is generated does not matter, 
		//numbers are choosen from range between min and max
	{
		if(_nrLeft >0 || dontCheck)
		{
			int ranTmp = randomNr(min,max);
			// A dontCheck draw leaves asked and _nrLeft untouched, so it may repeat earlier picks
			// and later checked draws may repeat it.
			if(!dontCheck)
			{
				ranTmp = checkIfRandom(ranTmp,asked);
				asked.Add(ranTmp);
				_nrLeft-=1;
			}
			_lastNumber = ranTmp;
			return ranTmp;
		}else
		{
			throw new System.Exception("You have generated all numbers between min and max, call reset if you want to begin again.");
		}
	}
	
	public int getSemi()//just like getRandom, but without checking if you have already produced that number
	{
		int ranTemp = randomNr(min,max);

		// The min != max test prevents an endless loop when the range holds a single number.
		if(lastNumber!=-999999 && min!=max)//the first time we have not generated any numbers yet so we should just produce one; a range of one number has no other
		  while(ranTemp==_lastNumber)
		{
			ranTemp = randomNr(min,max);
		}

		_lastNumber = ranTemp;
		
		return ranTemp;
			
	}
	
	
	public void reset()
	{
		asked = new ArrayList();
		_nrLeft = Mathf.Abs(max-min)+1;
	}
	
	
	//HELPER METHODS that you dont have to use
	private int checkIfRandom(int toCheck,ArrayList array)
	{
		if(array.Count==0)
		   return toCheck;
		
		   while(array.LastIndexOf(toCheck)!=-1)
		     toCheck = randomNr(min,max);

		return toCheck;
	}
	
	protected int randomNr(int Lowerbound,int Upperbound)
	{
		float d;
		int m = Math.Abs(Upperbound - Lowerbound) + 1;

		// Next(m) returns 0..m-1, and adding the lower bound makes the range inclusive. For 3..7,
		// m = 5 and the result is 0..4 + 3.
		d = r.Next(m) + Math.Min(Lowerbound, Upperbound);

		d = Mathf.Round(d);

		return (int)d;
	}
	
	public static int normalizeFloat(float initialValue, int decimals)
	{
		// Joins the integer part and the padded or cut fraction into one integer. For example, 5.5
		// with 4 decimals gives 55000, 3.14159 with 2 gives 314, and 7 with 2 gives 700.
		string[] values = initialValue.ToString().Split('.');
		int valDecLength;
		
		try
		{
			valDecLength = values[1].Length;  
		}
		catch
		{
			// A value with no '.' in its text has no values[1], so the index throws and the
			// fraction is treated as "0".
			valDecLength = 1;
			values = new string[2]{values[0],"0"};
		}

		if(valDecLength == decimals){          
			
			return int.Parse(values[0] + values[1]);            
		}
		else
		{
			if(valDecLength < decimals)//trake this situatio 5.5, if we are refrenced to 4 decimals we add "00" to values[1]
			{
				for(; valDecLength < decimals; valDecLength++)
				{
					values[1] += "0";
				}
			}
			else//value gets chopped
			{
				valDecLength = decimals;
				values[1] = values[1].Substring(0, valDecLength);
			}             
			return int.Parse(values[0] + values[1]);
		}
		
	}
}
