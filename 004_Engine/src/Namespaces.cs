// Namespaces that files name in a using and that hold nothing of their own.
namespace Utils { }
namespace Engine.Utility { }
namespace Meow { }
namespace Ark4 { }
namespace TELNERIO.Common.FashionDef {} namespace TELNERIO.Common.GuildDef {} namespace TELNERIO.Common.GuildWarDef {} namespace TELNERIO.Common.InstMapDef {} namespace TELNERIO.Common.MartialArtDef {} namespace TELNERIO.Common.RelationDef {} namespace TELNERIO.Common.SyncNumDef {}
namespace BCL {} namespace SCL {} namespace DataHelper {} namespace PKitAuto {} namespace Sheath {}
namespace Engine.Assets {} namespace Engine.Database {} namespace Utils.CVS {}
