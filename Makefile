# Builds the native stand-ins in stubs/ and the solution; `make test` also runs the tests.
CC ?= gcc
CXX ?= g++
NATIVE = stubs/msi/libmsi.so stubs/kernel32/libkernel32.so stubs/Framework11/libFramework11.so
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

all: $(NATIVE)
	dotnet build Welvitor.sln

stubs/msi/libmsi.so: stubs/msi/msi.c
	$(CC) -shared -fPIC -O1 -o $@ $<

stubs/kernel32/libkernel32.so: stubs/kernel32/kernel32.c
	$(CC) -shared -fPIC -O1 -o $@ $<

stubs/Framework11/libFramework11.so: stubs/Framework11/Framework11.cpp
	$(CXX) -shared -fPIC -O1 -o $@ $<

test: all
	MONO_IOMAP=all xvfb-run -a mono $(XUNIT) tests/Welvitor.Tests/bin/Debug/Welvitor.Tests.dll -noshadow

clean:
	rm -f $(NATIVE)
	dotnet clean Welvitor.sln

.PHONY: all test clean
