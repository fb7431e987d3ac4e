/*
 * Builds MtbzServiceOptions from the "mtbz" option values and the LpuCode variable of the
 * enterprise whose id is the list's BaseId. It throws InvalidOperationException when that
 * enterprise is absent.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	public static class MtbzHelpers
	{
		public static MtbzServiceOptions GetOptions(IEnterpriseList enterpriseList, IOptions options)
		{
			MtbzServiceOptions serviceOptions = new MtbzServiceOptions();
			IEnterprise enterprise;
			((IDictionary<int, IEnterprise>)enterpriseList).TryGetValue(enterpriseList.BaseId, out enterprise);
			if (enterprise == null)
			{
				throw new InvalidOperationException();
			}
			// The URI is trimmed on both sides, but the user name and the encrypted password only
			// at the end.
			serviceOptions.ServiceUri = options.Get("MTBZServ", "mtbz").Trim();
			serviceOptions.LpuCode = StringHelpers.ToInt(enterprise.Var("LpuCode"));
			serviceOptions.UserName = options.Get("MTBZUser", "mtbz").TrimEnd();
			string cryptedPassword = options.Get("MTBZPass", "mtbz").TrimEnd();
			serviceOptions.Password = options.GetPasswordFromCryptedValue(cryptedPassword, "MTBZPASSWORD");
			return serviceOptions;
		}
	}
}
