using UnityEngine;
using System;
using System.Collections.Generic;

public class Generator : MonoBehaviour {

	private int[,] result;
	/// <summary>
	/// Shuffled on every getConfiguration call. Only the first numberOfColors entries are ever
	/// drawn, so which of the eight colours appear in a level is random.
	/// </summary>
	private int[] colors = {1, 2, 3, 4, 5, 6, 7, 8};
	private bool[] positions = new bool[LENGTH];
	private List<int> positionsList = new List<int>();

	/// <summary>
	/// Neighbour colours of the cell being filled: above, diagonal above, left, right. An entry is
	/// 0 where there is no neighbour.
	/// </summary>
	private int[] colorsNear = new int[4];
	private int numberOfColors;
	private const int HEIGHT = 20;
	private const int LENGTH = 12;

	// randomShuffle count
	private const int NUMBER_OF_SHUFFLES = 5;

	// randomShuffle algorithm: Fisher-Yates shuffle
	private void randomShuffle(int[] array)
	{
		int temp;
		int rand;
		
		// loop randomShuffle times
		for(int i = 0; i < NUMBER_OF_SHUFFLES; i ++)
		{
			// loop every element in array
			for (int j = array.Length - 1; j >= 0; j --)
			{
				// Range excludes its upper bound, so rand is in 0..j. A single pass is already a
				// uniform shuffle, and the extra passes keep it uniform.
				rand = UnityEngine.Random.Range(0, j + 1);
				temp = array[rand];
				array[rand] = array[j];
				array[j] = temp;
			}
		}
	}

	//randomizing number of bubbles placed on first row and
	//returning number of bubbles to place on next rows
	private int getRandomNumberOfBubbles(int odd)
	{
		int random;
		int number = UnityEngine.Random.Range(1, 101);
		
		// Odds out of 100 are 5 → 30%, 4 → 25%, 3 → 18%, 2 → 14%, 1 → 8% and 0 → 5%. A nonzero
		// draw returns LENGTH - random or random + 1 with equal chance, so 5 gives 7 or 6. A draw
		// of 0 returns the full row width. Callers pre-decrement, so at most one bubble fewer than
		// the returned count is placed.
		if (number >= 71) 
			random = 5;
		else if (number >= 46) 
			random = 4;
		else if    (number >= 28) 
			random = 3;
		else if (number >= 14) 
			random = 2;
		else if (number >= 6) 
			random = 1;
		else 
			random = 0;

		// returning appropriate to the row number of bubbles
		if (random == 0) 
			return (LENGTH - odd);
		else 
			return (UnityEngine.Random.Range(0, 2) == 0 ? LENGTH - random : random + 1);

	}

	// randomizing colors and setting color of the ball's near
	private int getColorAtPosition(int i, int j)
	{
		this.colorsNear[0] = (i > 0 ? this.result[i - 1, j] : 0);
		// Odd rows are shifted. Their second upper neighbour is up-left, while on even rows it is
		// up-right.
		if ((i & 1) > 0 && i > 0)
			this.colorsNear[1] = (j > 0 ? this.result[i - 1, j - 1] : 0) ;
		else if (i > 0)
			this.colorsNear[1] = (j < 10 ? this.result[i - 1, j + 1] : 0) ;
		else
			this.colorsNear[1] = 0;
		this.colorsNear[2] = (j > (i & 1) ? this.result[i, j - 1] : 0);
		this.colorsNear[3] = (j < 10 + (i & 1) ? this.result[i, j + 1] : 0);
		
		// Colours are positive, so a descending sort puts every real neighbour before the zeros,
		// and the count loop stops at the first zero. A colour shared by two neighbours is twice
		// as likely to be picked.
		Array.Sort(this.colorsNear);
		Array.Reverse(this.colorsNear);
		
		// About a third of the bubbles copy a neighbour's colour, which builds clusters.
		if (UnityEngine.Random.Range(1, 101) <= 33)
		{
			// counting the neighbour colors in array
			int colorsNearCount = 0;
			for (; colorsNearCount < this.colorsNear.Length && this.colorsNear[colorsNearCount] != 0; colorsNearCount ++);
			if (colorsNearCount > 0)
				return (this.colorsNear[UnityEngine.Random.Range(0, colorsNearCount)]);
		}
		// numberOfColors must be in 1..8, because a larger value indexes past colors.
		return (this.colors[UnityEngine.Random.Range(0, numberOfColors)]);
	}

	void Start ()
	{
		this.getConfiguration(5);
		
		// Logs the grid as nested-array text, opening "[[" on the first row and closing "]]" on
		// the last.
		string level = String.Empty;
		
		for (int i = 0; i < HEIGHT; i ++)
		{
			level += "[";
			if (i == 0) level += "[";
			for (int j = 0; j < LENGTH; j ++)
			{
				level += this.result[i, j] + (j != 11 ? "," : String.Empty);
			}
			if (i == 19) level += "]";
			level += "],\n";
		}
		UnityEngine.Debug.Log(level);
	}

	//function to make a limit of balls at every row
	private bool inLimits(int i, int j)
	{
		// Even rows use columns 0..11 and odd rows use 1..10.
		return (j >= (i & 1) && j < LENGTH - (i & 1));
	}
    


	//main function generates level
	public void getConfiguration(int numberOfColors)
	{
		this.numberOfColors = numberOfColors;
		// A fresh grid is all zeros, and 0 means no bubble.
		this.result = new int[HEIGHT, LENGTH];
		this.randomShuffle(this.colors);
		
		// randomize and count of numbers of placed bubbles
		int j = this.getRandomNumberOfBubbles(0);
		int index, n;
		for (int i = 0; i < LENGTH; i ++)
		{
			// add number to list to randomize
			this.positionsList.Add(i);
			// set bubble to position value
			this.positions[i] = true;
		}

		// generate number of bubbles
		while (--j > 0)
		{
			// generate random position betwen 0 and list length
			index = UnityEngine.Random.Range(0, this.positionsList.Count);
			// get position number with generated value
			n = this.positionsList[index];
			// remove position from list
			this.positionsList.RemoveAt(index);
			// mark position as used
			this.positions[n] = false;
			
			// generating the ball to the position specified
			this.result[0, n] = this.getColorAtPosition(0, n);
		}

		// the rest of the field is generated according to the same algorithm
		for (int i = 1; i < HEIGHT; i ++)
		{
			j = this.getRandomNumberOfBubbles(i & 1);
			Array.Clear(this.positions, 0, LENGTH);
			this.positionsList.Clear();
			// Row i may only fill cells that touch a filled cell in row i-1: the cell below it and
			// one diagonal (left on odd rows, right on even rows). Once a row is empty, every
			// later row stays empty.
			for (int k = (i - 1 & 1); k < LENGTH - (i - 1 & 1); k ++)
			{
				// limits checking
				if (this.result[i - 1, k] != 0 && inLimits(i, k))
				{
					this.positions[k] = true;
					
					// limits checking
					if ((i & 1) > 0 && inLimits(i, k - 1))
						this.positions[k - 1] = true;
					
					// limits checking
					if ((i & 1) == 0 && inLimits(i, k + 1))
						this.positions[k + 1] = true;
				}
			}
			for (int k = 0; k < LENGTH; k++)
			{
				if (this.positions[k])
					this.positionsList.Add(k);
			}
			// The loop stops early when no candidate is left, so a row can hold fewer than j - 1
			// bubbles.
			while (--j > 0 && this.positionsList.Count > 0)
			{	
				index = UnityEngine.Random.Range(0, positionsList.Count);
				n = this.positionsList[index];
				positionsList.RemoveAt(index);
				this.positions[n] = false;

				// generating the ball to the position specified
				this.result[i, n] = this.getColorAtPosition(i, n);
				// Each placed bubble opens up its side neighbours, so the row grows sideways from
				// attached cells. The positions flag keeps a cell from being listed twice.
				if (n > (i & 1) && !this.positions[n - 1] && this.result[i, n - 1] == 0)
				{
					this.positions[n - 1] = true;
					this.positionsList.Add(n - 1);
				}
				if (n < 11 - (i & 1) && !this.positions[n + 1] && this.result[i, n + 1] == 0)
				{
					this.positions[n + 1] = true;
					this.positionsList.Add(n + 1);
				}
			}
		}
	}
}
