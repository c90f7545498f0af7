/*
 * Error-code rows. FindErrorText scans the loaded ErrorCodeData rows for a matching id and returns
 * a fallback message naming the code when none matches.
 */
using System.Linq;

public class ErrorCodeData
{
	public long				id;
	
	public string			errorText;

	public int				process;

	public SystemIdData		toSystem;


	public static string FindErrorText(long errorCode)
	{
		var ret = TeldatiaModuleManager.dataModule.LoadSourceData<ErrorCodeData>().FirstOrDefault(x=>x.id == errorCode);
		return ret==null? "The ErrorCode('"+errorCode+"' not found.":ret.errorText;
	}
}
