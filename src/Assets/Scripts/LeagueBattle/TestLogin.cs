using UnityEngine;

namespace Assets.Scripts.LeagueBattle
{
    /// <summary>
    /// The league battle scene's login: once GameManager2 enables it, it logs in and opens the
    /// league battle view.
    /// </summary>
    public class TestLogin : MonoBehaviour
    {
        void Start()
        {
            TeldatiaModuleManager.dataModule.loginService.Connect(TeldatiaModuleManager.guiModule.ChangeViewToLeagueBattleSystem);
        }
    }
}
