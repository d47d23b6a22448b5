/*
 * Holds the string constants shared across the game: server endpoints for time, the main API,
 * records, top lists, gifts and the discount and bank-bonus periods, the storage keys under which
 * those periods' dates are kept, two fixed date strings, and two notification identifiers. Every
 * member is const, so the type has no state and nothing to initialise.
 */
using UnityEngine;

namespace Veltafen
{
    /// <summary>
    /// C# copies const strings into the code that uses them at compile time, so changing a value
    /// only takes effect once that code is rebuilt.
    /// </summary>
    public class GameConst
    {
		public const string ACTUAL_TIME_URL = "http://stats.game-server.example/time.php";
	    public const string MAIN_URL = "http://game-server.example/api/main.php";
	    public const string BASE_INFO_URL = "http://game-server.example/api/base_info.php"; 
	    public const string RECORD_URL = "http://game-server.example/api/write_record.php"; 
		public const string READ_RECORDS_URL = "http://game-server.example/api/read_records.php";
	    public const string TOP_URL = "http://game-server.example/api/top.php";
	    public const string SERVER_GIFT_URL = "http://game-server.example/api/server_gift.php";

        public const string DISCOUNT_DATE_URL = "http://game-server.example/api/stock_date.php";
        public const string DISCOUNT_START_DATE_URL = "http://game-server.example/api/stock_date_start.php";
        public const string BANK_BONUS_DATE_URL = "http://game-server.example/api/bank_bonus.php";
        public const string BANK_BONUS_START_DATE_URL = "http://game-server.example/api/bank_bonus_start.php";

		public const string FIRST_PURCHARES_DATE_KEY = "FIRST_PURCHASE_BONUS_START_DATE";

		/// <summary>
		/// Each promotion gets three keys: its last date, its end date and its start date. The
		/// bank-bonus keys below follow the same three-part layout.
		/// </summary>
		public const string DISCOUNT_DATE_KEY = "DISCOUNT_LAST_DATE";
        public const string DISCOUNT_END_OF_DATE_KEY = "END_OF_DISCOUNT_DATE";
        public const string DISCOUNT_START_OF_DATE_KEY = "START_OF_DISCOUNT_DATE";

		public const string BANK_BONUS_DATE_KEY = "BANK_BONUS_LAST_DATE";
		public const string BANK_BONUS_END_OF_DATE_KEY = "END_OF_BANK_BONUS_DATE";
        public const string BANK_BONUS_START_OF_DATE_KEY = "START_OF_BANK_BONUS_DATE";
		
		/// <summary>
		/// These are kept as text because a DateTime cannot be const. Any code that reads them has
		/// to parse this exact layout.
		/// </summary>
		public const string ANTIENT_DATE = "02/01/1900 19:30:00";
		public const string FUTURE_DATE = "12/12/2913 19:30:00";
	    public const string HEALTH_NOTIFICATION = "HEALTH_NOTIFICATION";
	    public const string LEAVE_NOTIFICATION = "LEAVE_NOTIFICATION";
    }
}
