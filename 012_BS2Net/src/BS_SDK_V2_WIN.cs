namespace BS2Net
{
}
