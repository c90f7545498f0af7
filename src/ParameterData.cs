/*
 * Parameter rows; the static Find returns the long value of the row whose key equals the enum's
 * integer value.
 */
using System.Linq;

public class ParameterData
{
		public int key;
		public string enumName;
		public long value;

		public static long Find (ParameterEnum key)
		{
				ParameterData[] parameterDataGroup = TeldatiaModuleManager.dataModule.LoadSourceData<ParameterData> ();
				if (parameterDataGroup == null) {
						return 0;
				} else {
						// The first matching row wins; a missing table or key returns 0, the same
						// as a stored 0.
						var parameterData = parameterDataGroup.Where (text => (text.key == (int)key)).FirstOrDefault ();
						if (parameterData == null) {
								return 0;
						}
						return parameterData.value;
				}
		}
}
