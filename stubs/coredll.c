/*
 * Stand-in for Windows CE's coredll.dll, which these machines lack: only the
 * SHGetSpecialFolderPath call that Form1's Make ShortCut button makes.
 * Folder 2 (Programs) is $HOME/Programs, created if missing. The path is
 * written into the caller's buffer as UTF-16, as CE's Unicode-only call does.
 */
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define MAX_PATH 260

int SHGetSpecialFolderPath(int hwndOwner, unsigned short *lpszPath, int nFolder, int fCreate)
{
	char path[MAX_PATH];
	const char *home = getenv("HOME");
	size_t i, n;

	if (nFolder != 2 || home == NULL)
		return 0;
	strncpy(path, home, MAX_PATH - 10);
	path[MAX_PATH - 10] = '\0';
	strcat(path, "/Programs");
	mkdir(path, 0755);
	n = strlen(path);
	for (i = 0; i < n; i++)
		lpszPath[i] = (unsigned char)path[i];
	lpszPath[n] = 0;
	return 1;
}
