// Namespaces that files name in a using directive but take nothing from; declared here so they exist.
namespace Assets.External_Assets.Utils.data { }
namespace Assets.External_Assets.Utils.log { }
namespace Assets.External_Assets.Utils.ui { }
namespace Assets.External_Assets.Utils.ui.extensions { }
namespace Assets.External_Assets.Utils.sound { }
namespace Assets.External_Assets.Utils.z_Worker_Scripts { }
namespace Assets.External_Assets.Utils.LoadResources { }
namespace Assets.External_Assets.Utils.Queue { }
