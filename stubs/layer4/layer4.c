/* Stand-in for the KZ host's layer4.dll: the module that exports the flag which switches off the host's check
   while the add-in reads a person's data (exported by the host as ?gWorkingWithLS_DisableCheck@@3HA). */
int gWorkingWithLS_DisableCheck = 0;
