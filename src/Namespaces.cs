// Namespaces only named in using directives; the types those files use are global.
namespace BD { }
namespace CopyEngine { }
namespace CopyEngine.Product.CEParticleEffect { }
namespace Code.Data.Meta.Json.WorkshopConfig { }
namespace Code.InGame.GamePlay.Actor.Common.DataType { }
namespace Code.InGame.GamePlay.Actor.Common.IF { }
namespace Code.InGame.GamePlay.Actor.Meta { }
namespace Code.InGame.GamePlay.Building.Common.Base { }
namespace Code.InGame.GamePlay.Building.Common.DataType { }
namespace Code.InGame.GamePlay.Building.Common.Vo { }
namespace Code.InGame.GamePlay.Common.DataType { }
namespace Code.InGame.GamePlay.ObjectPool.CEPool.PoolObject { }
namespace Code.InGame.GamePlay.ObjectPool.MetaConfig { }
namespace Code.InGame.GamePlay.ObjectPool.Vo.Manager { }
namespace Code.InGame.GamePlay.UI.Component { }
