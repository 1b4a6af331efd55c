using UnityEngine;

using CustomCode;

namespace FenriVo
{
	/// <summary>
	/// Inside namespace FenriVo this shadows CustomCode.EmptyEventHandler from the using above.
	/// </summary>
	public delegate void EmptyEventHandler();
}
