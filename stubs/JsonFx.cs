// Stand-in for the JsonFx library: BBGameControl imports the namespace and calls nothing of it.
namespace JsonFx.Json { }
