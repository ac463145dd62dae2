/*
 * Namespaces that scripts import (SM_MyRoomPropaty: AppLib, DebugGame: MyLibEncryption,
 * PopUp_Ticket: Sample.Util and HotelCalifornia, PopUp_PaidShop: HotelCalifornia) while using
 * nothing of them that is not found elsewhere; they are declared here so that those imports hold.
 * (Example holds StringExtensions.ReplaceAt, used by BoxLockController.)
 */
namespace AppLib { }
namespace MyLibEncryption { }
namespace Sample.Util { }
namespace HotelCalifornia { }
