// Stand-in for the Parse SDK: the game imports the namespace but uses nothing from it.
namespace Parse {
}
