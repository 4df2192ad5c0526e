// Stand-in for the host's native media library NativeMMS.dll: schedtv7 only checks that the file
// stands next to it, so this assembly is empty.
