/*
 * Colours the progress fill by its fill amount: red at or below 0.3, yellow above 0.3 up to 0.5,
 * and green above 0.5. For example, 0.3 gives red, 0.45 gives yellow and 0.51 gives green.
 */
using UnityEngine;
using UnityEngine.UI ; 
using TMPro ; 

public class DurableProgress : CEProgress
{
	
	public readonly static Color GREEN_COLOR = new Color ( 150.0f/255.0f , 1 , 0 )   ;
	public readonly static Color YELLOW_COLOR = new Color ( 252.0f/252.0f , 138.0f/255.0f , 0 )   ;
	public readonly static Color RED_COLOR = new Color ( 252.0f/252.0f , 0 , 0 )   ;
	public const float YELLOW_PERCENT = 0.5f  ; // 黄色占百分之50 
	public const float RED_PERCENT = 0.3f  ;  // 红色占百分之30  
	protected override void OnProgressValueChange ()
	{
		var targetColor = GREEN_COLOR ; 
		var curPercent =  this.progress.fillAmount ;
		// Red is tested first because its range lies inside the yellow range.
		if (curPercent <= RED_PERCENT)
		{
			targetColor = RED_COLOR ; 
		}else if (curPercent <= YELLOW_PERCENT)
		{
			targetColor = YELLOW_COLOR ; 
		} else {
			targetColor = GREEN_COLOR ; 
		}
		
		this.progress.color = targetColor ; 
	}
}
