/*
 * Declares five license states, numbered from zero in declaration order.
 */
using System.Security.Cryptography;

namespace SyvoRa.Licensing
{
	public enum LicenseMode
	{
		MonthTrial,
		Licensed,
		Demo,
		Unlicensed,
		Unknow
	}
}
