using ResUpdate;
using UnityEngine;

namespace GalmeVia.Scripts.Start
{
	/// <summary>
	/// The first scene's script: creates ErrorHandler and NativeManager, loads the config from the
	/// server, then checks the audit status.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
		void Start()
		{
			_ = ErrorHandler.instance;
			_ = NativeManager.instance;
			new InitConfigFromServer().Execute(status => new CheckIsInAuditCommand().Execute(null));
		}
	}
}
