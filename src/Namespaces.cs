/*
 * Namespaces of the game's own libraries that scripts import but whose types none of them uses.
 */
namespace BelriNia.Models { }
namespace BelriNia.Rest { }
namespace com.pririto.advagame { }
namespace com.pririto.api { }
namespace com.pririto.core { }
namespace com.pririto.mjs { }
namespace com.quariria.framework.web { }
namespace Common.Popups { }
namespace D2 { }
namespace PlayerManagement { }
namespace pririto.common { }
namespace pririto.Connections.CustomSerializer { }
namespace pririto.core { }
namespace pririto.events { }
namespace pririto.structures { }
namespace pririto.threading { }
namespace Wellezo.Core.Util { }
