// A namespace that files name in a using directive but take nothing from; declared here so it exists.
namespace Assets.Main.src.app.extensions.sampleextensions { }
