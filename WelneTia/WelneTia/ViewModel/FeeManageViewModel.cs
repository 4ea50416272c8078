namespace WelneTia.ViewModel
{
}
