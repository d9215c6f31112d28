/*
 * Pairs up to three slider GameObjects with team colors in ListSliders. FillListSliders or
 * AddSliders must run first, because each rebuilds ListSliders and the color method reads it
 * without a null check. AddSliderColorCommandThreePersonRegim maps a team number to a color and
 * writes it into the first uncolored slot, and team 4 clears all slots to ctUNKNOWN.
 */
using System.Collections.Generic;
using tvout;
using UnityEngine;

public class KTSmart_CaptureThird : KTSmart
{
	/// <summary>
	/// Only the first three colors are used: a list of two adds two entries and leaves ThirdSlider
	/// out, and an empty list leaves ListSliders empty.
	/// </summary>
	public void FillListSliders(GameObject FirstSlider, GameObject SecondSlider, GameObject ThirdSlider, List<TVOutEnumCommandType> CommandType)
	{
		this.ListSliders = new List<SliderAndType>();
		for (int i = 0; i < CommandType.Count; i++)
		{
			if (i == 0)
			{
				this.ListSliders.Add(new SliderAndType
				{
					Slider = FirstSlider,
					CommandType = CommandType[0]
				});
			}
			if (i == 1)
			{
				this.ListSliders.Add(new SliderAndType
				{
					Slider = SecondSlider,
					CommandType = CommandType[1]
				});
			}
			if (i == 2)
			{
				this.ListSliders.Add(new SliderAndType
				{
					Slider = ThirdSlider,
					CommandType = CommandType[2]
				});
			}
		}
	}

	public void AddSliders(GameObject FirstSlider, GameObject SecondSlider, GameObject ThirdSlider)
	{
		this.ListSliders = new List<SliderAndType>();
		this.ListSliders.Add(new SliderAndType
		{
			Slider = FirstSlider,
			CommandType = TVOutEnumCommandType.ctUNKNOWN
		});
		this.ListSliders.Add(new SliderAndType
		{
			Slider = SecondSlider,
			CommandType = TVOutEnumCommandType.ctUNKNOWN
		});
		this.ListSliders.Add(new SliderAndType
		{
			Slider = ThirdSlider,
			CommandType = TVOutEnumCommandType.ctUNKNOWN
		});
	}

	public void AddSliderColorCommandThreePersonRegim(int Team)
	{
		switch (Team)
		{
		case 0:
			this.CommandType = TVOutEnumCommandType.ctRed;
			break;
		case 1:
			this.CommandType = TVOutEnumCommandType.ctBlue;
			break;
		case 2:
			this.CommandType = TVOutEnumCommandType.ctYellow;
			break;
		case 3:
			this.CommandType = TVOutEnumCommandType.ctGreen;
			break;
		case 4:
			this.ResetSliders();
			return;
		}
		// A color already on a slot is not added twice, so calling with Team 1 twice changes
		// nothing the second time.
		if (this.ListSliders.Exists((SliderAndType x) => x.CommandType == this.CommandType))
		{
			return;
		}
		foreach (SliderAndType sliderAndType in this.ListSliders)
		{
			if (sliderAndType.CommandType != this.CommandType)
			{
				// Only the first ctUNKNOWN slot is taken, and when all three slots hold colors the
				// call does nothing.
				if (sliderAndType.CommandType == TVOutEnumCommandType.ctUNKNOWN)
				{
					// This write reaches the list because SliderAndType is a class.
					sliderAndType.CommandType = this.CommandType;
					break;
				}
			}
		}
	}

	private void ResetSliders()
	{
		foreach (SliderAndType sliderAndType in this.ListSliders)
		{
			sliderAndType.CommandType = TVOutEnumCommandType.ctUNKNOWN;
		}
	}

	public GameObject FirstCommandValue;

	public GameObject SecondCommandValue;

	public GameObject ThirdCommandValue;

	public List<SliderAndType> ListSliders;

	private TVOutEnumCommandType CommandType;
}
