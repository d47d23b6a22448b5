using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING,
        VERIFY_SKIP,
        VERIFY_ONLY_KNOWN
    }

    public enum SearchStrategy
    {
        INSTALLER,           //Only installer is used.
        BEST_FIT,            //Service that was firstly returned by PackageManager is used.
        INSTALLER_THEN_BEST_FIT //First the service from the same installer is searched for. If there is no such service then the service with BEST_FIT strategy is returned
    }

}
