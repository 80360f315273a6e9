/*
 * Three billboard render modes with fixed integer values 0 to 2.
 */
using UnityEngine;

public enum RenderBillBoardType
{
	Normal = 0,
	Horizontal = 1,
	Vertical = 2
}
