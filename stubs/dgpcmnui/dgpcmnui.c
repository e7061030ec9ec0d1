/* Stand-in for the maker's native DGPcmnUI.dll (Windows, not in the tree): the splash screen and the
   About box that the admin tool asks for, shown with zenity. Without zenity or a DISPLAY nothing shows
   and the calls return at once. */
#include <stdlib.h>
#include <unistd.h>
#include <sys/types.h>
#include <sys/wait.h>

/* Runs zenity with the caption as title and text; waits for it when modal, else leaves it to init. */
static void show(const char *title, const char *caption, const char *timeout, int modal)
{
	char *argv[] = { "zenity", "--info", "--no-wrap", "--title", (char *)title, "--text", (char *)caption, (char *)timeout, NULL };
	pid_t pid;

	if (getenv("DISPLAY") == NULL || caption == NULL)
		return;
	pid = fork();
	if (pid == 0) {
		if (modal || fork() == 0) {
			execvp(argv[0], argv);
			_exit(127);
		}
		_exit(0);
	}
	if (pid > 0)
		waitpid(pid, NULL, 0);
}

void ShowDGPSplashScreen(const char *caption)
{
	show(caption, caption, "--timeout=2", 0);
}

void ShowDGPAboutDialog(void *hwnd, const char *caption)
{
	(void)hwnd;
	show(caption, caption, NULL, 1);
}
