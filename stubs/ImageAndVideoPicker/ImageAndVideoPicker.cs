// Stand-in for the ImageAndVideoPicker plug-in (a native gallery picker). src names its
// namespace in a using but calls nothing from it.
namespace ImageAndVideoPicker
{
}
