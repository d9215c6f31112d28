/*
 * Pairs two slider GameObjects with team colors in ListSliders, which FillListSliders or
 * AddSliders must build before the color method runs. AddSliderColorCommandThreePersonRegim maps
 * teams 0 to 3 to a color, stores it in CommandType and puts it on the first ctUNKNOWN slot unless
 * a slot already has it. Team 4 resets both slots.
 */
using System.Collections.Generic;
using tvout;
using UnityEngine;

public class KTSmart_TugOfWar : KTSmart
{
	/// <summary>
	/// Colors past the second are ignored, and a one-color list adds only FirstSlider.
	/// </summary>
	public void FillListSliders(GameObject FirstSlider, GameObject SecondSlider, List<TVOutEnumCommandType> CommandType)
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
		}
	}

	public void AddSliders(GameObject FirstSlider, GameObject SecondSlider)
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
	}

	public void AddSliderColorCommandThreePersonRegim(int Team)
	{
		// Negative team values or values above 4 fall through and keep the CommandType from the
		// previous call.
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
		if (this.ListSliders.Exists((SliderAndType x) => x.CommandType == this.CommandType))
		{
			return;
		}
		foreach (SliderAndType sliderAndType in this.ListSliders)
		{
			if (sliderAndType.CommandType != this.CommandType)
			{
				// With only two slots, a third distinct color finds no free slot and is dropped.
				if (sliderAndType.CommandType == TVOutEnumCommandType.ctUNKNOWN)
				{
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

	public GameObject FirstCommandPercent;

	public GameObject SecondCommandPercent;

	public List<SliderAndType> ListSliders;

	private TVOutEnumCommandType CommandType;
}
